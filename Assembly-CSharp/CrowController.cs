/*
 * Spawns a level's crows, gives each a distinct numbered perch to fly to, and sends sitting crows
 * to new perches over time. Start parses the level number from the scene name to set
 * AppLevelData.BirdsCount and Max_Missed_Fire, instantiates that many copies of ObjectBird at
 * random spawn objects, and assigns first targets. BirdsTargetList records perch numbers in use;
 * each reassignment frees a crow's old number before claiming a new one, so crows do not share a
 * perch. Update picks a rule per scene: nothing in scene 3, constant reassignment in scene 9, a
 * 2-second pause after a shot, otherwise a random 10 to 20 second timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class CrowController : MonoBehaviour {

	public GameObject ObjectBird;
	public int BirdsCount;
	private int rand;
	/// <summary>
	/// Birds and CrowScripts are parallel lists: index i in both is the same crow, so removals must
	/// happen at the same index in both.
	/// </summary>
	private List<GameObject> Birds = new List<GameObject>();
	
	private List<CrowScript> CrowScripts = new List<CrowScript>();
	
	/// <summary>
	/// Perch numbers 1 to 20 currently claimed; each names the GameObject used as a flight target.
	/// </summary>
	private ArrayList BirdsTargetList = new ArrayList();
	
	private float wait_time,wait_seconds;
	
	/// <summary>
	/// Used with integer Random.Range, whose maximum is exclusive, so the default speeds are 6 to
	/// 14.
	/// </summary>
	private int min_speed=6,max_speed=15;
	
	private bool is_wait_over = true;
	
	void Awake () {
		
		
		
	}
	void Start () {
		
		setBirdsCountAndMissedFires();
		for (int i=0; i<AppLevelData.BirdsCount; i++) 
		{
			
			// Integer Random.Range(1,16) picks start_1 through start_15.
			Birds.Add((GameObject)Instantiate (ObjectBird,GameObject.Find ("start_"+Random.Range(1,16)).transform.position, Quaternion.identity));
			CrowScripts.Add(Birds[Birds.Count-1].GetComponent<CrowScript>());
			
		}
		
		// Set before setTargetsPositions so the first speeds already use the slower ranges of
		// scenes 3 and 9.
		if(Application.loadedLevelName.Equals ("3"))
		{
			min_speed = 3;max_speed = 5;
		}
		else if(Application.loadedLevelName.Equals ("9"))
		{
			min_speed = 4;max_speed = 8;
		}
		setTargetsPositions();
		wait_time = Time.time + Random.Range(10,20);
	}
	
	void setBirdsCountAndMissedFires()
	{
		// int.Parse throws for a non-numeric scene name; numbers outside 1 to 9 leave the previous
		// static values in place.
		switch(int.Parse(Application.loadedLevelName))
		{
			case 1:AppLevelData.BirdsCount = 5;AppLevelData.Max_Missed_Fire = 10;break;
			case 2:AppLevelData.BirdsCount = 5;AppLevelData.Max_Missed_Fire = 8;break;
			case 3:AppLevelData.BirdsCount = 6;AppLevelData.Max_Missed_Fire = 10;break;
			case 4:AppLevelData.BirdsCount = 6;AppLevelData.Max_Missed_Fire = 5;break;
			case 5:AppLevelData.BirdsCount = 7;AppLevelData.Max_Missed_Fire = 5;break;
			case 6:AppLevelData.BirdsCount = 8;AppLevelData.Max_Missed_Fire = 5;break;
			case 7:AppLevelData.BirdsCount = 8;AppLevelData.Max_Missed_Fire = 5;break;
			case 8:AppLevelData.BirdsCount = 10;AppLevelData.Max_Missed_Fire = 5;break;
			case 9:AppLevelData.BirdsCount = 5;AppLevelData.Max_Missed_Fire = 3;break;
		}
	}
	/// <summary>
	/// Draws a random perch from 1 to 20 for each crow; if taken, it scans 1 to 20 for the lowest
	/// free number, so with 1, 2 and 7 taken and 7 drawn the crow gets 3. If all 20 were taken the
	/// crow would get no target.
	/// </summary>
	void setTargetsPositions()
	{
		for(int i=0;i<Birds.Count;i++)
		{
			rand = Random.Range(1,21);
			if(!BirdsTargetList.Contains(rand))
			{
				BirdsTargetList.Add(rand);
				CrowScripts[i].targetPosition = GameObject.Find(""+rand).transform.position;
				CrowScripts[i].IsFly = true;
				CrowScripts[i].speed = Random.Range(min_speed,max_speed);
				CrowScripts[i].targetPointNo = rand;
				Birds[i].transform.animation.wrapMode = WrapMode.Loop;	
				Birds[i].transform.animation.CrossFade("fly",0.1f);
			}
			else
			{
				
				for(int j=1;j<21;j++)
				{
					
					if(!BirdsTargetList.Contains(j))
					{
						rand = j;
					BirdsTargetList.Add(rand);
					CrowScripts[i].targetPosition = GameObject.Find(""+rand).transform.position;
					CrowScripts[i].IsFly = true;
					CrowScripts[i].speed = Random.Range(min_speed,max_speed);
					CrowScripts[i].targetPointNo = rand;
						Birds[i].transform.animation.wrapMode = WrapMode.Loop;	
					Birds[i].transform.animation.CrossFade("fly",0.1f);
					break;
					}
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Scene 3 needs no reassignment, since CrowScript sends its crows back to their start
		// point without clearing IsFly, so they never sit.
		if(Application.loadedLevelName.Equals ("3"))
		{
			
		}
		else if(Application.loadedLevelName.Equals ("9"))
		{
			// Every sitting crow is relaunched each frame, so crows in scene 9 never stay perched.
			ResetAllSittingBirdsTargetsPositions();
		}
		else if(AppLevelData.Instance.ShotPlayed)
		{
			sleepforSecond(2);
		}
		else if(Time.time>wait_time)
		{
			ResetBirdsTargetsPositions();
			wait_time = Time.time + Random.Range(10,20);
		}
	}
	
	/// <summary>
	/// Each sitting, unhit crow takes off with chance 4 in 5 (a float from 0 to 5 below 4), freeing
	/// its old perch first so it may draw the same one again; hit crows are dropped from both lists
	/// and their perch freed.
	/// </summary>
	void ResetBirdsTargetsPositions()
	{
		for(int i=0;i<Birds.Count;i++)
		{
			if(Random.Range(0.0f,5.0f) < 4.0f && !CrowScripts[i].IsFly && !CrowScripts[i].IsBulletHit)
			{
				BirdsTargetList.Remove(CrowScripts[i].targetPointNo);
			rand = Random.Range(1,21);
			if(!BirdsTargetList.Contains(rand))
			{
				BirdsTargetList.Add(rand);
				CrowScripts[i].targetPosition = GameObject.Find(""+rand).transform.position;
				CrowScripts[i].IsFly = true;
				CrowScripts[i].speed = Random.Range(min_speed,max_speed);
				CrowScripts[i].targetPointNo = rand;
				Birds[i].transform.animation.wrapMode = WrapMode.Loop;	
				Birds[i].transform.animation.CrossFade("fly",0.1f);
			}
			else
			{
				
				for(int j=1;j<21;j++)
				{
					
					if(!BirdsTargetList.Contains(j))
					{
						rand = j;
					BirdsTargetList.Add(rand);
					CrowScripts[i].targetPosition = GameObject.Find(""+rand).transform.position;
					CrowScripts[i].IsFly = true;
					CrowScripts[i].speed = Random.Range(min_speed,max_speed);
					CrowScripts[i].targetPointNo = rand;
					Birds[i].transform.animation.wrapMode = WrapMode.Loop;	
					Birds[i].transform.animation.CrossFade("fly",0.1f);
					break;
					}
				}
			}
			}
			else if(CrowScripts[i].IsBulletHit)
			{
				// Removing at i shifts the list, so i steps back to take the crow that moves into
				// slot i in this pass.
				Birds.RemoveAt(i);
				BirdsTargetList.Remove(CrowScripts[i].targetPointNo);
				CrowScripts.RemoveAt(i);
				i--;
			}
		}
	}
	
	/// <summary>
	/// is_wait_over makes the deadline get set once per shot; the function is called every frame
	/// until the deadline passes.
	/// </summary>
	void sleepforSecond(int WaitForSecond)
	{
		if(is_wait_over)
		{
			wait_seconds = Time.time + WaitForSecond;
			is_wait_over = false;
		}
		if(Time.time > wait_seconds)
		{
			ResetAllSittingBirdsTargetsPositions();
			is_wait_over = true;
			// Clearing ShotPlayed ends the pause, and Update returns to the timed branch.
			AppLevelData.Instance.ShotPlayed = false;
		}
	}
	
	/// <summary>
	/// Same perch choice as ResetBirdsTargetsPositions, but every sitting, unhit crow takes off
	/// with no random chance.
	/// </summary>
	void ResetAllSittingBirdsTargetsPositions()
	{
		for(int i=0;i<Birds.Count;i++)
		{
			if(!CrowScripts[i].IsFly && !CrowScripts[i].IsBulletHit)
			{
				BirdsTargetList.Remove(CrowScripts[i].targetPointNo);
			rand = Random.Range(1,21);
			if(!BirdsTargetList.Contains(rand))
			{
				BirdsTargetList.Add(rand);
				CrowScripts[i].targetPosition = GameObject.Find(""+rand).transform.position;
				CrowScripts[i].IsFly = true;
				CrowScripts[i].speed = Random.Range(min_speed,max_speed);
				CrowScripts[i].targetPointNo = rand;
				Birds[i].transform.animation.wrapMode = WrapMode.Loop;	
				Birds[i].transform.animation.CrossFade("fly",0.1f);
			}
			else
			{
				
				for(int j=1;j<21;j++)
				{
					
					if(!BirdsTargetList.Contains(j))
					{
						rand = j;
					BirdsTargetList.Add(rand);
					CrowScripts[i].targetPosition = GameObject.Find(""+rand).transform.position;
					CrowScripts[i].IsFly = true;
					CrowScripts[i].speed = Random.Range(min_speed,max_speed);
					CrowScripts[i].targetPointNo = rand;
					Birds[i].transform.animation.wrapMode = WrapMode.Loop;	
					Birds[i].transform.animation.CrossFade("fly",0.1f);
					break;
					}
				}
			}
			}
			else if(CrowScripts[i].IsBulletHit)
			{
				// The perch is freed before RemoveAt because the number is read from the entry
				// being removed.
				BirdsTargetList.Remove(CrowScripts[i].targetPointNo);
				CrowScripts.RemoveAt(i);
				Birds.RemoveAt(i);
				i--;
			}
			
			
		}
	}
}
