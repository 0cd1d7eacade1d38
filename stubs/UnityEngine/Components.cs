// Stand-in for Unity 4's input, animation, audio, physics and camera components. They hold the
// state the game sets and record what plays; nothing is animated, heard or simulated.
using System.Collections;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	/// <summary>A finger; position from the bottom-left of the screen, as in Unity.</summary>
	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		public static Touch[] touches
		{
			get { return (Touch[])World.touches.Clone(); }
		}

		public static bool GetKey(string name)
		{
			return World.keys.Contains(name.ToLowerInvariant());
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return World.keys.Contains(key.ToString().ToLowerInvariant());
		}

		/// <summary>"Jump" is the space key.</summary>
		public static bool GetButton(string buttonName)
		{
			return buttonName == "Jump" && GetKey("space");
		}
	}

	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2
	}

	public class AnimationClip : Object
	{
	}

	public class AnimationState
	{
		public AnimationClip clip;

		public string name
		{
			get { return clip.name; }
		}
	}

	/// <summary>Keeps a state for each clip that was played and records the one playing.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		public WrapMode wrapMode;
		private readonly List<AnimationState> states = new List<AnimationState>();
		internal string playing;

		public AnimationClip clip
		{
			get { return playing == null ? null : this[playing].clip; }
		}

		public AnimationState this[string name]
		{
			get { return states.Find(state => state.name == name); }
		}

		public bool Play(string animation)
		{
			if (this[animation] == null)
				states.Add(new AnimationState { clip = new AnimationClip { name = animation } });
			playing = animation;
			return true;
		}

		public void CrossFade(string animation, float fadeLength = 0.3f)
		{
			Play(animation);
		}

		public int GetClipCount()
		{
			return states.Count;
		}

		public IEnumerator GetEnumerator()
		{
			return states.ToArray().GetEnumerator();
		}
	}

	public class AudioClip : Object
	{
	}

	public static class AudioListener
	{
		public static bool pause { get; set; }
	}

	/// <summary>Records the last clip it was asked to play.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool mute;
		public bool loop;
		internal string lastPlayed;

		public void Play()
		{
			lastPlayed = clip == null ? "(no clip)" : clip.name;
		}

		public void Pause()
		{
		}

		public void Stop()
		{
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			lastPlayed = clip == null ? "(no clip)" : clip.name;
		}
	}

	public enum RigidbodyConstraints
	{
		None = 0
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public Vector3 centerOfMass;
		public float drag;
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
	}

	/// <summary>For Physics.Raycast a collider is a sphere about its object, of radius 0.5 unless it is a SphereCollider.</summary>
	public class Collider : Component
	{
		internal virtual float Radius
		{
			get { return 0.5f; }
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override float Radius
		{
			get { return radius; }
		}
	}

	public class MeshCollider : Collider
	{
		public bool convex;
	}

	/// <summary>rpm is what Unity's physics would report; the start sets it.</summary>
	public class WheelCollider : Collider
	{
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		public float rpm;
	}

	public class Collision
	{
		private readonly Collider other;

		internal Collision(Collider other)
		{
			this.other = other;
		}

		public Collider collider
		{
			get { return other; }
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
	}

	public struct RaycastHit
	{
		public Collider collider;

		public Transform transform
		{
			get { return collider.transform; }
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
		}

		/// <summary>The nearest collider of an active object that the ray enters, each taken as a sphere.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			direction = direction.normalized;
			float nearest = float.MaxValue;
			foreach (GameObject go in Host.Objects)
				foreach (Component component in go.components)
				{
					Collider collider = component as Collider;
					if (collider == null)
						continue;
					Vector3 toCentre = go.transform.position - origin;
					float along = Vector3.Dot(toCentre, direction);
					float missSquared = Vector3.Dot(toCentre, toCentre) - along * along;
					float r = collider.Radius;
					if (missSquared > r * r)
						continue;
					float distance = along - (float)System.Math.Sqrt(r * r - missSquared);
					if (distance >= 0f && distance < nearest)
					{
						nearest = distance;
						hitInfo = new RaycastHit { collider = collider };
					}
				}
			return hitInfo.collider != null;
		}
	}
}
