/*
 * Drives one bird that flies between waypoint objects named 1 to 20, using the static mList shared
 * by every instance to record claimed numbers so birds spread out. On arrival, level 9 retargets
 * at once, level 8 destroys the bird, and other levels idle 25 to 39 seconds first. Once
 * is_bullet_hit is set, the bird falls, counts a kill, adds 100 saved cash and is destroyed.
 */
using UnityEngine;
using System.Collections;
using System;

public class SparrowScript : MonoBehaviour
{
		public bool is_target_reset = true;
		private float timethink;
		private Vector3 targetPosition;
		private int rand;
		private int speed;
		/// <summary>
		/// Claimed waypoint numbers; entries must be removed when a bird moves on or dies.
		/// </summary>
		public static System.Collections.ArrayList mList = new System.Collections.ArrayList ();
		private Vector3 start_pos;
		private float timer;
	
		public bool is_bullet_hit;
		public bool is_death_animation_played;
		private GameObject[] mObj;
		private bool Is_Flying;
		public AudioClip WellDone_Clip;
		private int last_rand;
		private float wait_timer;
		private bool WaitCompleted;

		void Start ()
		{
				start_pos = transform.position;
				mObj = GameObject.FindGameObjectsWithTag (AppLevelData.SelectedBirdTag);
				MeshCollider mCollider = gameObject.GetComponentInChildren<MeshCollider> ();
		
				// Ignores collisions with every other bird of the selected tag so flock members
				// don't collide.
				for (int i=0; i<mObj.Length; i++) {
						MeshCollider otherC = mObj [i].GetComponentInChildren<MeshCollider> ();
						if (mCollider != otherC) {
								Physics.IgnoreCollision (mCollider, otherC);
						}
				}
		
				if (Application.loadedLevel == 8) {
						GetComponentInChildren<MeshCollider> ().convex = true;
				}
		
				resetTarget ();
		}

		/// <summary>
		/// Returns true if rand is claimed, else claims it; entries are boxed ints, hence the
		/// parse.
		/// </summary>
		bool checkAlreadySet ()
		{
				for (int i=0; i<mList.Count; i++) {
			
						if (int.Parse (mList [i].ToString ()) == rand) {
								return true;
						}
				}
		
				mList.Add (rand);
				return false;
		}

		private void resetTarget ()
		{
				// The integer upper bound is exclusive, giving 1 to 19; 20 is only reached by the
				// scan below.
				rand = UnityEngine.Random.Range (1, 20);
				if (mList.Contains (rand)) {
						// Takes the lowest free number; if all are claimed, rand stays a duplicate
						// and isn't re-added.
						for (int i=1; i<21; i++) {
								if (!mList.Contains (i)) {
										rand = i;
										mList.Add (rand);
										break;
								}
						}
				} else {
					mList.Add(rand);
				}
				// Looks up the waypoint whose name is the number, e.g. 7 finds "7".
				targetPosition = GameObject.Find (rand+string.Empty).transform.position;
				animation.wrapMode = WrapMode.Loop;
				animation.CrossFade ("fly", 0.1f);

				if (Application.loadedLevel == 8) {
						// The exclusive bound makes this 1; other levels get 8 to 11.
						speed = UnityEngine.Random.Range (1, 2);
				} else {
						speed = UnityEngine.Random.Range (8, 12);
				}
		}

		// Update is called once per frame
		void Update ()
		{

				if (!is_bullet_hit) {
						if (is_target_reset && !Is_Flying) {
								// Claiming the new point before releasing the old one stops
								// resetTarget re-picking the point being left.
								last_rand = rand;
								resetTarget ();
								mList.Remove (last_rand);
								is_target_reset = false;
						}
						flyInAir ();
				} else if (!is_death_animation_played) {
						rigidbody.useGravity = true;
						GetComponentInChildren<MeshCollider> ().convex = true;
						// Sets global gravity for every rigidbody in the scene.
						Physics.gravity = new Vector3 (0, -5f, 0);
						transform.animation.Play ("inAirDeathGoToFall");
						audio.volume = 1;
						audio.PlayOneShot (WellDone_Clip, 1f);
		
						Invoke ("Death", 1.5f);
						// Ensures the kill and cash reward count once per bird.
						is_death_animation_played = true;
						AppLevelData.Instance.Killed++;
						PlayerPrefs.SetInt (AppLevelData.CASH_EARNED,PlayerPrefs.GetInt(AppLevelData.CASH_EARNED,0)+100);
				}
		}
		
		void Death ()
		{
		
				animation.wrapMode = WrapMode.Once;
				animation.Play ("groundedDeath");
				// Frees the waypoint for other birds; the object stays five seconds for the
				// animation.
				mList.Remove (rand);
				audio.Stop ();
				GameObject.Destroy (transform.gameObject,5);
		}

		void flyInAir ()
		{
				transform.LookAt (targetPosition);
				transform.position = Vector3.MoveTowards (transform.position, targetPosition, Time.deltaTime * speed);
		
				if (Vector3.Distance (targetPosition, transform.position) < 4f) {
			
						if (Application.loadedLevel == 9) {
								last_rand = rand;
								resetTarget ();
								mList.Remove (last_rand);
								return;
						}
						if (Application.loadedLevel == 8) {
								mList.Remove (rand);
								GameObject.Destroy (transform.gameObject, 1f);
								return;
						}
						Is_Flying = false;
						animation.wrapMode = WrapMode.Loop;
						animation.CrossFade ("idle1", 0.1f);
						wait (UnityEngine.Random.Range (25, 40));
			
				} else {
						animation.wrapMode = WrapMode.Loop;
						animation.CrossFade ("fly", 0.1f);
						Is_Flying = true;
						// Re-arms wait so the next arrival starts a fresh timer.
						WaitCompleted = true;
				}
		}

		private void wait (int WaitForSecond)
		{
				// Only the first call after arrival sets the deadline; later per-frame calls
				// ignore their argument.
				if (WaitCompleted) {
						last_rand = rand;
						wait_timer = Time.time + WaitForSecond;
						WaitCompleted = false;
				}
				if (Time.time > wait_timer) {
						mList.Remove (last_rand);
						resetTarget ();
				}
		}

		/// <summary>
		/// Wanders within 5 units of the start at start height, choosing a new point when timethink
		/// reaches zero or within 1 unit, and returns to start beyond 50 units.
		/// </summary>
		void landOnGround ()
		{
				if (timethink <= 0) {
						targetPosition = new Vector3 (UnityEngine.Random.Range (start_pos.x - 5, start_pos.x + 5), 0, UnityEngine.Random.Range (start_pos.z - 5, start_pos.z + 5));
						timethink = UnityEngine.Random.Range (100, 500);
				} else {
						timethink -= 0.5f;
				}
				rigidbody.constraints = RigidbodyConstraints.None;
				animation.CrossFade ("idle1", 0.1f);
				targetPosition.y = start_pos.y;
				transform.position = new Vector3 (transform.position.x, targetPosition.y, transform.position.z);
				transform.LookAt (targetPosition);
		
				if (Vector3.Distance (targetPosition, transform.position) < 1) {
						timethink = 0;
				} else {
						transform.position = Vector3.MoveTowards (transform.position, targetPosition, Time.deltaTime * speed);
				}
		
				if (Vector3.Distance (start_pos, transform.position) > 50) {
						targetPosition = start_pos;
				}
		}
}
