// The Unity stand-in's own controls, apart from the Unity members: the build list, loading a
// scene, stepping a frame, feeding touches, keys and text, and reading what was drawn. The start
// (the player) and the tests drive the engine through Host; World holds the one static world.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace StandIn
{
	/// <summary>One thing a GUI pass drew: its kind, its rect on screen, and its texture name or text.</summary>
	public struct Drawn
	{
		public string kind;
		public Rect rect;
		public string what;

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.#},{2:0.#} {3:0.#}x{4:0.#}) {5}", kind, rect.x, rect.y, rect.width, rect.height, what);
		}
	}

	public static class Host
	{
		/// <summary>The build list: scene names in build order, each with the method that builds it.</summary>
		public static readonly List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>>();
		public static readonly List<string> Log = new List<string>();
		public static string LogFile;
		public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static bool QuitRequested;

		/// <summary>How many scenes were loaded, a reload counting too.</summary>
		public static int Loads { get; internal set; }

		/// <summary>The device's network: NotReachable until the start says otherwise.</summary>
		public static iPhoneNetworkReachability Reachability
		{
			set { iPhoneSettings.internetReachability = value; }
		}

		/// <summary>Empties the world, the log, the input and the PlayerPrefs; prefsFile null keeps them in memory.</summary>
		public static void Reset(string prefsFile)
		{
			World.Clear();
			Log.Clear();
			QuitRequested = false;
			Time.Reset();
			AudioListener.pause = false;
			iPhoneSettings.internetReachability = iPhoneNetworkReachability.NotReachable;
			World.fingers.Clear();
			World.keys.Clear();
			World.click = null;
			World.typed = null;
			World.drawn = new List<Drawn>();
			PlayerPrefs.Open(prefsFile);
		}

		public static void Load(string scene)
		{
			World.Load(Scenes.FindIndex(s => s.Key == scene));
		}

		public static IEnumerable<KeyValuePair<string, object>> Prefs
		{
			get { return PlayerPrefs.All; }
		}

		public static List<Drawn> Drawn
		{
			get { return World.drawn; }
		}

		public static IEnumerable<GameObject> Objects
		{
			get { return World.objects.FindAll(go => go.activeInHierarchy); }
		}

		/// <summary>Creates an asset (a prefab): it is not part of the scene, only its copies run.</summary>
		public static GameObject NewAsset(string name)
		{
			return new GameObject(name, true);
		}

		/// <summary>Finger down at GUI coordinates (y from the top); it stays down until Release.</summary>
		public static void Press(int finger, float x, float y)
		{
			World.fingers.RemoveAll(t => t.fingerId == finger);
			World.fingers.Add(new Touch { fingerId = finger, position = new Vector2(x, Screen.height - y), phase = TouchPhase.Began });
		}

		public static void Move(int finger, float x, float y)
		{
			int i = World.fingers.FindIndex(t => t.fingerId == finger);
			if (i < 0)
				return;
			Touch touch = World.fingers[i];
			Vector2 position = new Vector2(x, Screen.height - y);
			touch.deltaPosition = position - touch.position;
			touch.position = position;
			touch.phase = TouchPhase.Moved;
			World.fingers[i] = touch;
		}

		public static void Release(int finger)
		{
			int i = World.fingers.FindIndex(t => t.fingerId == finger);
			if (i < 0)
				return;
			Touch touch = World.fingers[i];
			touch.phase = TouchPhase.Ended;
			touch.deltaPosition = Vector2.zero;
			World.fingers[i] = touch;
		}

		public static bool IsDown(int finger)
		{
			return World.fingers.Exists(t => t.fingerId == finger);
		}

		/// <summary>A click for the GUI in the next frame, at GUI coordinates.</summary>
		public static void Click(float x, float y)
		{
			World.click = new Vector2(x, y);
		}

		public static void Key(string name)
		{
			World.keys.Add(name.ToLowerInvariant());
		}

		public static void Type(string text)
		{
			World.typed = text;
		}

		/// <summary>OnCollisionEnter reaches the scripts of target with other's collider.</summary>
		public static void Collide(GameObject target, GameObject other)
		{
			Collision collision = new Collision(other.GetComponent<Collider>());
			foreach (Component component in target.components.ToArray())
				World.Call(component, "OnCollisionEnter", collision);
		}

		/// <summary>One line for an object: position, rotation, the clip playing and the last sound.</summary>
		public static string Describe(GameObject go)
		{
			Vector3 p = go.transform.position, r = go.transform.rotation.eulerAngles;
			string line = string.Format(CultureInfo.InvariantCulture, "{0} pos ({1:0.##}, {2:0.##}, {3:0.##}) rot ({4:0.#}, {5:0.#}, {6:0.#})", go.name, p.x, p.y, p.z, r.x, r.y, r.z);
			Animation animation = go.GetComponent<Animation>();
			if (animation != null && animation.playing != null)
				line += " clip " + animation.playing;
			AudioSource audio = go.GetComponent<AudioSource>();
			if (audio != null && audio.lastPlayed != null)
				line += " sound " + audio.lastPlayed;
			if (audio != null && audio.pitch != 1f)
				line += string.Format(CultureInfo.InvariantCulture, " pitch {0:0.##}", audio.pitch);
			WheelCollider wheel = go.GetComponent<WheelCollider>();
			if (wheel != null)
				line += string.Format(CultureInfo.InvariantCulture, " motorTorque {0:0.##} brakeTorque {1:0.##} steerAngle {2:0.##} rpm {3:0.##}", wheel.motorTorque, wheel.brakeTorque, wheel.steerAngle, wheel.rpm);
			Camera camera = go.GetComponent<Camera>();
			if (camera != null)
				line += string.Format(CultureInfo.InvariantCulture, " fieldOfView {0:0.##}", camera.fieldOfView);
			return line;
		}

		/// <summary>
		/// One frame: Start for new behaviours, Update, Invoke and coroutine steps, one OnGUI pass;
		/// then the destroys that are due and a level load take effect.
		/// </summary>
		public static void Frame()
		{
			Time.Advance();
			World.touches = World.fingers.ToArray();
			MonoBehaviour[] behaviours = World.behaviours.ToArray();
			KeyValuePair<MonoBehaviour, IEnumerator>[] coroutines = World.coroutines.ToArray();
			foreach (MonoBehaviour behaviour in behaviours)
				if (!behaviour.started && World.Live(behaviour))
				{
					behaviour.started = true;
					World.Call(behaviour, "Start");
				}
			foreach (MonoBehaviour behaviour in behaviours)
				if (behaviour.started && World.Live(behaviour))
					World.Call(behaviour, "Update");
			foreach (World.Invocation invocation in World.invokes.ToArray())
				if (invocation.due <= Time.time && World.invokes.Contains(invocation))
				{
					if (invocation.rate < 0f)
						World.invokes.Remove(invocation);
					else
						invocation.due += invocation.rate;
					World.Call(invocation.target, invocation.method);
				}
			foreach (KeyValuePair<MonoBehaviour, IEnumerator> coroutine in coroutines)
				if (World.coroutines.Contains(coroutine) && !coroutine.Value.MoveNext())
					World.coroutines.Remove(coroutine);
			World.drawn = new List<Drawn>();
			GUI.BeginPass();
			foreach (MonoBehaviour behaviour in behaviours)
				if (behaviour.started && World.Live(behaviour))
					World.Call(behaviour, "OnGUI");
			World.EndFrame();
		}
	}

	internal static class World
	{
		internal sealed class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float due, rate;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		internal static readonly List<KeyValuePair<GameObject, float>> pendingDestroys = new List<KeyValuePair<GameObject, float>>();
		internal static readonly List<Touch> fingers = new List<Touch>();
		internal static readonly HashSet<string> keys = new HashSet<string>();
		internal static Touch[] touches = new Touch[0];
		internal static List<Drawn> drawn = new List<Drawn>();
		internal static Vector2? click;
		internal static string typed;
		internal static int pendingLevel = -1;
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static void Clear()
		{
			foreach (GameObject go in objects)
				go.destroyed = true;
			objects.Clear();
			behaviours.Clear();
			invokes.Clear();
			coroutines.Clear();
			pendingDestroys.Clear();
			pendingLevel = -1;
		}

		internal static void Load(int index)
		{
			Clear();
			Host.Loads++;
			Application.loadedLevel = index;
			Application.loadedLevelName = Host.Scenes[index].Key;
			Time.LevelLoaded();
			Host.Scenes[index].Value();
		}

		internal static bool Live(MonoBehaviour behaviour)
		{
			return behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		internal static void Register(MonoBehaviour behaviour)
		{
			behaviours.Add(behaviour);
			Call(behaviour, "Awake");
		}

		/// <summary>Calls the named method if the component has it; an exception is logged and the frame goes on, as in Unity.</summary>
		internal static void Call(Component target, string method, params object[] args)
		{
			Type[] types = Array.ConvertAll(args, a => a.GetType());
			string key = target.GetType().FullName + "." + method + types.Length;
			MethodInfo info;
			if (!methods.TryGetValue(key, out info))
				methods[key] = info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);
			if (info == null)
				return;
			try
			{
				info.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log("Exception: " + e.InnerException);
			}
		}

		internal static void EndFrame()
		{
			for (int i = 0; i < fingers.Count; i++)
			{
				Touch touch = fingers[i];
				touch.phase = TouchPhase.Stationary;
				touch.deltaPosition = Vector2.zero;
				fingers[i] = touch;
			}
			foreach (Touch ended in touches)
				if (ended.phase == TouchPhase.Ended)
					fingers.RemoveAll(t => t.fingerId == ended.fingerId);
			keys.Clear();
			click = null;
			typed = null;
			foreach (KeyValuePair<GameObject, float> destroy in pendingDestroys.ToArray())
				if (destroy.Value <= Time.time)
				{
					pendingDestroys.Remove(destroy);
					Destroy(destroy.Key);
				}
			if (pendingLevel >= 0)
				Load(pendingLevel);
		}

		private static void Destroy(GameObject go)
		{
			foreach (Transform child in go.transform)
				Destroy(child.gameObject);
			go.destroyed = true;
			objects.Remove(go);
			behaviours.RemoveAll(b => b.gameObject == go);
			invokes.RemoveAll(i => i.target.gameObject == go);
			coroutines.RemoveAll(c => c.Key.gameObject == go);
		}

		internal static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.SetActive(source.activeSelf);
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component component in source.components)
				if (!(component is Transform))
				{
					Component made = (Component)Activator.CreateInstance(component.GetType(), true);
					copy.Attach(made);
					map[component] = made;
				}
			foreach (Transform child in source.transform)
				CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		/// <summary>Public fields that are not [NonSerialized]; styles by value, references into the copied tree to the copies.</summary>
		internal static void CopyFields(object source, object copy, Dictionary<object, object> map)
		{
			for (Type type = source.GetType(); type != typeof(Component); type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					if (!field.IsDefined(typeof(NonSerializedAttribute), false))
					{
						object value = field.GetValue(source);
						if (value is GUIStyle)
							value = ((GUIStyle)value).Clone();
						else if (value != null && map.ContainsKey(value))
							value = map[value];
						field.SetValue(copy, value);
					}
		}
	}
}
