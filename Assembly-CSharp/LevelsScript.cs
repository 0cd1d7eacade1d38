/*
 * Draws a two-page level picker with six buttons per page. Levels above the unlocked count read
 * from player prefs show a lock, and a picked unlocked level's scene is loaded by its number.
 * OnGUI branches on Page for which background and levels to draw. Once a level is picked,
 * IsLoading replaces the picker with a loading screen.
 */
using UnityEngine;

public class LevelsScript : MonoBehaviour {

	public GUIStyle mLevelStyle1, mLevelStyle2, mLevelStyle3, mLevelStyle4, mLevelStyle5, mLevelStyle6,
	mLevelStyle7, mLevelStyle8, mLevelStyle9, NextStyle, PreviousStyle, mBackStyle;
    public GUIStyle MainGUI;

	private Texture LoadingTex;
	private Texture LockTex;
	int w, h;
	public Font mFont;
	private Rect LevelDialogRect;

	public Texture MissionATexture, MissionBTexture;
	private bool IsLoading;
	private int UnlockIndex;
	private int Page;
	private Rect PreviousRect, NextRect;
	// Use this for initialization
	void Start () {
		w = Screen.width;
		h = Screen.height;
		Page = 1;
		// Reset to 2 every time the picker starts.
		PlayerPrefs.SetInt("Stag1", 2);
		PreviousRect = new Rect(w*0.02f, h * 0.45f, w*0.1f, h*0.16f);
		NextRect = new Rect(w*0.87f, h * 0.45f, w*0.1f, h*0.16f);
		// Levels numbered up to this value are playable, and with nothing stored only level 1 is.
		// The key comes from AppLevelData.SelectedBirdTag, so each tag keeps its own count.
		UnlockIndex = PlayerPrefs.GetInt(AppLevelData.SelectedBirdTag, 1);
		IsLoading = false;
		LevelDialogRect = new Rect(0, 0, w, h);
		LoadingTex = Resources.Load("LoadingBg") as Texture;
		LockTex = Resources.Load("lock") as Texture;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI() {
		if (!IsLoading) {
			if (Page == 1) {
				GUI.DrawTexture(LevelDialogRect, MissionATexture);
				createLevelItems(1, 0.13f, 0.2f, mLevelStyle1);
				createLevelItems(2, 0.38f, 0.2f, mLevelStyle2);
				createLevelItems(3, 0.63f, 0.2f, mLevelStyle3);

				createLevelItems(4, 0.13f, 0.55f, mLevelStyle4);
				createLevelItems(5, 0.38f, 0.55f, mLevelStyle5);
				createLevelItems(6, 0.63f, 0.55f, mLevelStyle6);
			} else {
				GUI.DrawTexture(LevelDialogRect, MissionBTexture);
				createLevelItems(7, 0.13f, 0.2f, mLevelStyle7);
				createLevelItems(8, 0.38f, 0.2f, mLevelStyle8);
				createLevelItems(9, 0.63f, 0.2f, mLevelStyle9);
				
				// Levels 10 to 12 reuse page one's styles 6, 5 and 4 in reverse order.
				createLevelItems(10, 0.13f, 0.55f, mLevelStyle6);
				createLevelItems(11, 0.38f, 0.55f, mLevelStyle5);
				createLevelItems(12, 0.63f, 0.55f, mLevelStyle4);
			}

			if ( GUI.Button( new Rect(w*0f, h*0.85f, w*0.2f, h*0.14f), string.Empty,  mBackStyle)){
					Application.LoadLevel("Hunting-Selection");
			}
			
			// Only one arrow shows at a time, Previous on page 2 and Next on page 1, so Page stays
			// 1 or 2.
			if(Page == 2) {
				if ( GUI.Button( PreviousRect, string.Empty,  PreviousStyle)){
					audio.Play();
					Page = 1;
				}
			} else {
				if ( GUI.Button( NextRect, string.Empty,  NextStyle)) {
					audio.Play();
					Page = 2;
				}
			}
			
		} else {
			ShowLoading();
		}
		
	}
	void ShowLoading(){
		GUI.DrawTexture(new Rect(0, 0, w, h), LoadingTex);
		MainGUI.fontSize = 76;
		MainGUI.normal.textColor = Color.white;
		GUI.Label(new Rect(0.5f * w - 0.3f * w * 0.5f,0.5f * h - 0.1f * w * 0.5f, 0.3f * w, 0.1f * w), "Loading...", MainGUI);
	}
	/// <summary>
	/// Draws one level button 23% of the screen wide and 33% tall. A click loads the scene named by
	/// the number, so level 7 loads scene "7", but only when unlocked; locked buttons still draw
	/// and react but do nothing.
	/// </summary>
	void createLevelItems(int level,float start_w, float start_h, GUIStyle mStyle){
		if ( GUI.Button( new Rect(w*start_w, h*start_h, w*0.23f, h*0.33f), string.Empty,  mStyle)){

			if(level <= UnlockIndex) {
				audio.Play();
				Application.LoadLevel(""+level);
				IsLoading = true;
			}
		}
		
		// Drawn after the button so the lock sits on top, nudged up-left. For level 5 with
		// UnlockIndex 3, the button is at (0.38w, 0.55h) and the lock at (0.355w, 0.54h).
		if(level > UnlockIndex) {
			start_w -= 0.025f;
			start_h -= 0.01f;
			GUI.DrawTexture(new Rect(w * start_w, h * start_h, w * 0.1f, h * 0.12f), LockTex);
		}
	}
}
