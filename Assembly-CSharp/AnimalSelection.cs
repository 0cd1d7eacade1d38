/*
 * Runs a selection screen that shows one entry of Birds at a time, lets the player step through
 * them with previous and next buttons, and loads the Levels scene after storing the chosen
 * object's tag in AppLevelData.SelectedBirdTag. OnGUI changes selected_index and raises
 * is_animal_changed, and the next Update activates only the selected object and, when its
 * PlayerPrefs value under its tag is 0, looks up animal_price by tag. An entry can be selected
 * when it is the first one or when the value stored under the previous entry's tag equals
 * AppLevelData.Max_Levels; otherwise a lock texture is drawn in place of the select button.
 * ActionState picks a purchase, success or loading overlay drawn after the main buttons, and
 * BuyAnimal deducts the price from the cash kept in PlayerPrefs.
 */
using UnityEngine;

public class AnimalSelection : MonoBehaviour {

	/// <summary>
	/// Objects shown one at a time; each one's name is the displayed label, and its tag keys both
	/// its PlayerPrefs unlock value and the price lookup.
	/// </summary>
	public GameObject[] Birds;
	
	private int w;
	private int h;
	
	/// <summary>
	/// Index into Birds of the entry on display, kept within 0 to Birds.Length-1 by the previous
	/// and next buttons.
	/// </summary>
	private int selected_index;
	
	private int index;
	
	private int cash;
	
	/// <summary>
	/// 1 when the shown entry can be selected, 0 when locked; OnGUI recomputes it from the previous
	/// entry's progress on each GUI call, while showHideBirds and BuyAnimal set it from the entry's
	/// own PlayerPrefs value.
	/// </summary>
	private int Bird_Active_Status;
	
	private int bird_price;
	
	private float wait_timer;
	
	private bool is_bird_changed;
	
	/// <summary>
	/// Starts true so the first Update activates entry 0 and hides the rest.
	/// </summary>
	private bool is_animal_changed=true;
	
	private bool isLoading;
	
	private int animal_price;
	
	private string[] animation_names;
	
	private AnimationClip clip;
	
	private AnimationState anim_state;
	
	private Texture TextureLock,LoadingTex,PurchaseDialogTexture,SuccessfullyPurchaseDialogTexture,InsufficientDialogTexture;
	
	public GUIStyle NextStyle, PreviousStyle, SelectStyle, mFontStyle,BuyStyle, BackStyle, MainGUI, YesStyle, NoStyle, OkStyle;
	
	Rect EarningRect, PreviousRect, NextRect, SelectRect, PriceRect, LockRect, BackRect, PurchaseDialogRect, PurchaseTextRect, YesRect, NoRect;
	
	public Rect OkRect;
	
	/// <summary>
	/// Chooses which overlay InspectGameAction draws; Start sets it to Normal.
	/// </summary>
	private Action ActionState;
	
	public Font font;
	
	private enum Action
	{
		Normal,
		Loading,
		Purcahse,
		PurchaseSuccessfull,
		InsufficientFunds
	};
	
	static bool is_ad_shown = false;
	/// <summary>
	/// Reads saved cash, loads dialog and button textures from Resources, and lays out every GUI
	/// rectangle as fractions of the screen size read once here, so the layout is not recomputed if
	/// the resolution changes later. On a 1280x720 screen, for example, PreviousRect starts at
	/// (51.2, 324) and is 115.2 wide.
	/// </summary>
	void Start () {
		is_ad_shown = false;
		
		cash = PlayerPrefs.GetInt(AppLevelData.CASH_EARNED,0);
		isLoading = false;
		is_bird_changed = true;
		Bird_Active_Status = 0;
		h = Screen.height;
		w = Screen.width;
		selected_index = 0;
		ActionState = Action.Normal;
		TextureLock = Resources.Load ("lock") as Texture;
		YesStyle.normal.background = Resources.Load ("YesOff") as Texture2D;
		YesStyle.hover.background = Resources.Load ("YesOn") as Texture2D;
		NoStyle.normal.background = Resources.Load ("NoOff") as Texture2D;
		NoStyle.hover.background = Resources.Load ("NoOn") as Texture2D;
		OkStyle.normal.background = Resources.Load ("Ok") as Texture2D;
		OkStyle.hover.background = Resources.Load ("Ok_hov") as Texture2D;
		PurchaseDialogTexture = Resources.Load ("purchase") as Texture;
		SuccessfullyPurchaseDialogTexture = Resources.Load ("purchase sucessfully") as Texture;
		InsufficientDialogTexture = Resources.Load ("InSufficient Funds") as Texture;
		
		LoadingTex = Resources.Load ("LoadingBg") as Texture;
		
		EarningRect = new Rect(w*0.67f,h*0.02f,w*0.15f,h*0.12f);
		PreviousRect = new Rect(w*0.04f,h*0.45f,w*0.09f,h*0.16f);
		NextRect = new Rect(w*0.87f,h*0.45f,w*0.1f,h*0.17f);
		SelectRect = new Rect(w*0.82f,h*0.07f,w*0.16f,h*0.15f);
		PriceRect = new Rect(w*0.01f,h*0.02f,w*0.25f,h*0.1f);
		LockRect = new Rect(w*0.8f,h*0.1f,w*0.2f,h*0.3f);
		BackRect = new Rect(w*0.00f,h*0.86f,w*0.2f,h*0.12f);
		PurchaseDialogRect = new Rect(w*0.15f,h*0.1f,w*0.7f,h*0.8f);
		PurchaseTextRect = new Rect(w*0.22f,h*0.3f,w*0.3f,h*0.25f);
		YesRect = new Rect(w*0.3f,h*0.65f,w*0.1f,h*0.12f);
		NoRect = new Rect(w*0.6f,h*0.65f,w*0.1f,h*0.12f);
		OkRect = new Rect(w*0.5f,h*0.65f,w*0.18f,h*0.14f);
		mFontStyle.font = font;
		
		mFontStyle.fontSize = 35;
		
		mFontStyle.normal.textColor = Color.red;
		
		
	
		// Pauses this object's AudioSource when the shared volume setting is off.
		if (!AppLevelData.Instance.VolumeOn)
			audio.Pause();
		
		if(is_ad_shown == false)
			{
			is_ad_shown = true;
			}
		
	}
	
	void Update()
	{
		showHideBirds();
	}
	
	/// <summary>
	/// Loops a fly animation on the selected object, using the clip named flyNormal for index 5 and
	/// above and fly below that.
	/// </summary>
	void playAnimalAnimation()
	{
		Birds[selected_index].transform.animation.wrapMode = WrapMode.Loop;
		if(selected_index>=5)
		Birds[selected_index].transform.animation.CrossFade("flyNormal");
		else
			Birds[selected_index].transform.animation.CrossFade("fly");
	}
	/// <summary>
	/// Runs on each GUI event: Back returns to MainMenu, previous and next move the selection
	/// without wrapping, then the name label, the lock or select button, and finally the overlay,
	/// drawn last so it sits above the rest.
	/// </summary>
	void OnGUI()
	{
		
		if(GUI.Button(BackRect,string.Empty,BackStyle))
		{
			audio.Play();
			Application.LoadLevel ("MainMenu");
		}
		
		if(GUI.Button (PreviousRect,string.Empty, PreviousStyle))
		{
			audio.Play();
			// Nothing changes at the first entry; the flag makes the next Update swap which object
			// is active.
			if(selected_index>0)
			{
				selected_index--;
				is_animal_changed = true;
			}
		}
		
		if(GUI.Button(NextRect,string.Empty, NextStyle))
		{
			audio.Play();
			if(selected_index<Birds.Length-1)
			{
				selected_index++;
				is_animal_changed = true;
			}
		}
		
		
		GUI.Label(PriceRect,Birds[selected_index].name.ToString (),mFontStyle);
		
		
		// Entry i above 0 unlocks when PlayerPrefs under Birds[i-1].tag, defaulting to 1, equals
		// Max_Levels (9): a stored 9 shows the select button, a stored 4 or no value draws the
		// lock. Entry 0 is always open.
		if(selected_index>0)
		{
			if(PlayerPrefs.GetInt(Birds[selected_index-1].tag,1)==AppLevelData.Max_Levels)
			{
				Bird_Active_Status = 1;
			}
			else
			{
				Bird_Active_Status = 0;
			}
		}
		else
		{
			Bird_Active_Status = 1;
		}
		
		if(Bird_Active_Status==0)
		{
			GUI.DrawTexture(LockRect,TextureLock);
		}
		else if(GUI.Button(SelectRect,string.Empty,SelectStyle))
		{
			audio.Play();
			// The Levels scene receives the tag, not the display name.
			AppLevelData.SelectedBirdTag = Birds[selected_index].transform.gameObject.tag;
			Application.LoadLevel ("Levels");
		}
		
		
		
		InspectGameAction();
		}
		
		/// <summary>
		/// Draws the overlay for ActionState. Yes buys only when cash is strictly greater than
		/// animal_price, so 4000 cash against a 4000 price takes the else branch and does not buy.
		/// </summary>
		void InspectGameAction()
		{
			if(ActionState==Action.Loading)
			{
				ShowLoading();
			}
			else	if(ActionState==Action.Purcahse)
			{
				GUI.DrawTexture(PurchaseDialogRect,PurchaseDialogTexture);
				GUI.Label(PurchaseTextRect,"Do You Want to Unlock \n"+Birds[selected_index].tag+" Hunting by paying \n Amount $"+animal_price,mFontStyle);
				if(GUI.Button(YesRect,string.Empty,YesStyle))
				{
					if(cash > animal_price)
					{
						BuyAnimal();
						ActionState = Action.PurchaseSuccessfull;
					}
					else
					{
					GUI.DrawTexture(PurchaseDialogRect,InsufficientDialogTexture);
					GUI.Label(PurchaseTextRect,"You Do Not Have Sufficent \nFunds To Purchase This \nItem.",mFontStyle);
						if(GUI.Button(OkRect,string.Empty,OkStyle))
						{
							ActionState = Action.Normal;
						}
					}
				}
				if(GUI.Button(NoRect,string.Empty,NoStyle))
				{
					ActionState = Action.Normal;
				}
			}
			else	if(ActionState==Action.PurchaseSuccessfull)
			{
				GUI.DrawTexture(PurchaseDialogRect,SuccessfullyPurchaseDialogTexture);
				GUI.Label(PurchaseTextRect,"You Have Successfully \n Purchased Item.",mFontStyle);
				if(GUI.Button(OkRect,string.Empty,OkStyle))
				{
					ActionState = Action.Normal;
				}
			}
			else	if(ActionState==Action.InsufficientFunds)
			{
				GUI.DrawTexture(PurchaseDialogRect,SuccessfullyPurchaseDialogTexture);
				GUI.Label(PurchaseTextRect,"You Have Successfully \n Purchased Item.",mFontStyle);
				if(GUI.Button(OkRect,string.Empty,OkStyle))
				{
					ActionState = Action.Normal;
				}
			}
		}
		
		/// <summary>
		/// Requests the Levels scene and draws a full-screen loading texture with a centred label
		/// whose size comes only from screen width: on 1280x720 it is 384 by 128 at (448, 296).
		/// </summary>
		void ShowLoading()
		{
			Application.LoadLevel("Levels");
			GUI.DrawTexture(new Rect(0,0,w,h),LoadingTex);
			MainGUI.fontSize = 76;
			MainGUI.normal.textColor = Color.white;
			GUI.Label(new Rect((0.5f *w)-((0.3f*w)*0.5f),(0.5f*h)-((0.1f*w)*0.5f),0.3f*w,0.1f*w),"Loading...",MainGUI);
		}
		
		/// <summary>
		/// Every 3 seconds advances index cyclically through animation_names and cross-fades to
		/// that clip; animation_names must first be filled by getAnimationList.
		/// </summary>
		void wait()
		{
			if (Time.time>wait_timer) 
			{
				if(index<animation_names.Length-1)
				{
					index++;
				}
				else
				{
					index = 0;
				}
				Birds[selected_index].transform.animation.CrossFade(animation_names[index],0.2f);
				anim_state = Birds[selected_index].transform.animation[animation_names[index]];
				
				clip = Birds[selected_index].transform.animation.clip;
				
				wait_timer = Time.time+3;
			}
		}
		
		/// <summary>
		/// Runs only after a selection change: activates the selected object, deactivates all
		/// others, and for an entry whose own PlayerPrefs value is 0 or absent caches its price for
		/// the purchase dialog. Clearing the flag stops this from repeating every frame.
		/// </summary>
		void showHideBirds()
		{
			if(is_animal_changed)
			{
				for(int i=0;i<Birds.Length;i++)
				{
					
					if(i==selected_index)
					{
						Birds[selected_index].SetActive (true);
						Bird_Active_Status = PlayerPrefs.GetInt(Birds[selected_index].tag,0);
						if(Bird_Active_Status == 0)
						{
							animal_price = getAnimalPrice(Birds[selected_index].tag);
						}
					}
					else
					{
						Birds[i].SetActive (false);
					}
				}
				is_animal_changed = false;
			}
		}
		
		/// <summary>
		/// Collects the name of every clip on the selected object's Animation component into an
		/// array sized by GetClipCount, starts the first clip, and sets the 3-second deadline that
		/// wait checks.
		/// </summary>
		void getAnimationList()
		{

			index = 0;
			animation_names = new string[Birds[selected_index].transform.animation.GetClipCount()];
			foreach (AnimationState state in Birds[selected_index].transform.animation) 
			{
				animation_names[index] = state.clip.name.ToString();
				index++;
			}
			
			index = 0;
			
			Birds[selected_index].transform.animation.CrossFade(animation_names[index],0.2f);
			anim_state = Birds[selected_index].transform.animation[animation_names[index]];
			
			clip = Birds[selected_index].transform.animation.clip;
			
			wait_timer = Time.time+3;
		}
		
		/// <summary>
		/// Maps a tag to a price; Stag and any tag not listed give 0.
		/// </summary>
		int getAnimalPrice(string tag)
		{
			int val=0;
			switch(tag)
			{
				case "Stag":val = 0;break;
				case "Lion":val = 4000;break;
				case "Rhino":val = 3000;break;
				case "Hippo":val = 5000;break;
			}
			return val;
		}
		/// <summary>
		/// Subtracts animal_price from the stored cash, marks the tag as owned with 1, then
		/// re-reads both values so the fields match PlayerPrefs; 7000 stored and a Lion at 4000
		/// leaves 3000.
		/// </summary>
		void BuyAnimal()
		{
			PlayerPrefs.SetInt(AppLevelData.CASH_EARNED,PlayerPrefs.GetInt(AppLevelData.CASH_EARNED,0)-animal_price);
			PlayerPrefs.SetInt(Birds[selected_index].tag,1);
			Bird_Active_Status = PlayerPrefs.GetInt(Birds[selected_index].tag,0);
			cash = PlayerPrefs.GetInt(AppLevelData.CASH_EARNED,0);
		}
	}
