/*
 * Moves one crow toward targetPosition while IsFly is set, and handles its death and a floating
 * score label. CrowController sets targetPosition, speed, targetPointNo and IsFly; on arrival the
 * crow switches to an idle clip and clears IsFly, except in scene 3, where it jumps back to its
 * spawn position and keeps flying. BirdHit puts the crow under physics, plays a sound, adds score
 * through AppLevelData, starts a "+10" label drifting to a random screen corner, and schedules
 * Death 1.5 seconds later, which destroys the object 5 seconds after that.
 */
using UnityEngine;

public class CrowScript : MonoBehaviour {
	
	private Vector3 startPosition;
	
	public Vector3 targetPosition;
	
	public int speed;
	
	public bool IsFly;
	
	public int targetPointNo;
	
	public bool IsBulletHit;
	
	private bool showKilledScore;
	
	public AudioClip WellDone_Clip;
	
	private Vector2 scorePos,scoreTargetPos;
	
	int SW,SH;
	
	public GUIStyle fontStyle;
	
	int scoreValue = 10;
	int scoreSpeed= 150;
	void Start () {
		// The score label starts at the screen centre.
		scorePos = new Vector2(Screen.width/2,Screen.height/2);
		SW = Screen.width;
		SH = Screen.height;
		startPosition = transform.position;
		fontStyle.normal.textColor = Color.red;
		fontStyle.fontSize = 55;
	}
	
	void Update () {
		if(!IsBulletHit)
		{
			if(IsFly)
			{
				flyInAir();
			}
			
		}
	}
	public void OnGUI()
	{
		if(showKilledScore)
		{
		
			GUI.Label(new Rect(scorePos.x,scorePos.y,SW*0.2f,SH*0.2f),"+"+scoreValue,fontStyle);
			scorePos = Vector2.MoveTowards(scorePos,scoreTargetPos,scoreSpeed*Time.deltaTime);
			// Color.Lerp clamps t to 1, so once Time.time passes 1 the colour is yellow.
			fontStyle.normal.textColor = Color.Lerp(Color.green,Color.yellow, Time.time);
			// Shrinks the font by 1 each GUI call once the label is within a third of the screen
			// width of its corner. The last line of OnGUI resets the size afterwards.
			if(Vector2.Distance(scorePos,scoreTargetPos) < SW/3 )
			{
				fontStyle.fontSize--;
			}
			if(scorePos.Equals(scoreTargetPos))
			{
				showKilledScore = false;
			}
		}
		fontStyle.fontSize = 55;
	}
	
	public void BirdHit()
	{
		transform.animation.wrapMode = WrapMode.Loop;
		transform.animation.Play("inAirDeathGoToFall");
		transform.rigidbody.isKinematic = false;
		transform.rigidbody.useGravity = true;
		// Physics.gravity is global, so this changes gravity for every rigidbody in the scene.
		Physics.gravity = new Vector3(0,-5,0);
		audio.volume = 1;
		audio.PlayOneShot(WellDone_Clip,1);
		Invoke("Death",1.5f);
		showKilledScore = true;
		setScoreTarget();
		AppLevelData.Instance.BirdKilled();
	}
	
	/// <summary>
	/// Integer Random.Range(0,4) gives 0 to 3, one corner each; in GUI coordinates y=0 is the top,
	/// so 0 is the top-left.
	/// </summary>
	public void setScoreTarget()
	{
		int rand = Random.Range(0,4);
	
		if(rand == 0)
		{
			scoreTargetPos = new Vector2(0,0);
		}
		else if(rand == 1)
		{
			scoreTargetPos = new Vector2(0,SH);
		}
		else if(rand == 2)
		{
			scoreTargetPos = new Vector2(SW,0);
		}
		else if(rand == 3)
		{
			scoreTargetPos = new Vector2(SW,SH);
		}
	}
	
	void Death()
	{
		transform.animation.wrapMode = WrapMode.Once;	
		transform.animation.Play("groundedDeath");
		audio.Stop();
		Destroy(transform.gameObject,5);
	}
	
	void flyInAir()
	{
		transform.LookAt(targetPosition);
		transform.position = Vector3.MoveTowards(transform.position,targetPosition,Time.deltaTime*speed);
		// The crow counts as arrived within 0.1 units of the target.
		if( Vector3.Distance(targetPosition,transform.position)<0.1f)
		{
			if(Application.loadedLevelName.Equals ("3"))
			{
				transform.position = startPosition;
			}
			else
			{
				transform.animation.wrapMode = WrapMode.Loop;	
				transform.animation.CrossFade("idle1",0.1f);
				IsFly = false;
			}
		}
	}
}
