/*
 * Moves a duck around a loop of waypoints taken from the children of WayPointGroup, switching
 * between swim and idle2 by progress along each leg. Start fills the waypoint array and heads for
 * the first one; Update moves toward the target, advances when within 3 units, and plays idle2
 * while the distance covered on the current leg is between a third and half of its length.
 */
using UnityEngine;

public class DuckScript : MonoBehaviour {
	
	
	/// <summary>
	/// Fixed at six; the wrap in NavigateToNextWayPoint uses this length, so WayPointGroup is
	/// expected to have six children.
	/// </summary>
	private Transform[] WayPoints = new Transform[6];
	
	Vector3 target;
	
	public Transform WayPointGroup;
	
	private int counter;
	
	string idele2 = "idle2", idelewater2 = "idleWater2", swim = "swim", walk = "walk";
	
	public float speed=1.5f;
	
	private float distance, distance_factor;
	
	void Start () {
		
		WayPointGroup = WayPointGroup.GetComponentInChildren<Transform>();
		
		foreach(Transform child in WayPointGroup)
		{
			WayPoints[counter++] = child;
		}
		
		transform.animation.wrapMode = WrapMode.Loop;
		transform.animation.CrossFade(swim,0.5f);
		
		counter = 0;
		
		target = WayPoints[counter].position;
		distance = Vector3.Distance(transform.position,target);
	}
	
	void Update () {
		
		transform.position = Vector3.MoveTowards(transform.position,target,speed*Time.deltaTime);
		transform.LookAt(target);	
		
		if(Vector3.Distance(transform.position,target) < 3f)
		{
			NavigateToNextWayPoint();
		}
		
		distance_factor = distance - Vector3.Distance(transform.position,target);
		
		// A 30-unit leg plays idle2 while 10 to 15 units have been covered.
		if(distance_factor < distance/2 && distance_factor > distance/3)
		{
					transform.animation.wrapMode = WrapMode.Loop;
					transform.animation.CrossFade(idele2,0.5f);
			
			print ("If");
		}
		else
		{
				transform.animation.wrapMode = WrapMode.Loop;
				transform.animation.CrossFade(swim,0.5f);
			
			print ("Else");
			
			
		}
		
	}	
	
	/// <summary>
	/// Wraps counter to 0 past the last waypoint, then post-increments so the next call takes the
	/// following one, and records the new leg's length for the animation check.
	/// </summary>
	void NavigateToNextWayPoint()
	{
		if(counter >= WayPoints.Length)
			counter = 0;
		target = WayPoints[counter++].position;
		distance = Vector3.Distance(transform.position,target);
		
	}
}
