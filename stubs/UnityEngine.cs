// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): scenes built in code, a
// plain frame loop with Awake, Start and Update, coroutines, invokes, timed destroys and PlayerPrefs
// in a file. Only the members that src/, AdCaller and host/ call; no rendering, physics or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The player's own part: the scenes in build order, the frame loop and the timed jobs.
	/// </summary>
	public static class Engine
	{
		public const float Step = 0.02f;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Job> jobs = new List<Job> ();
		internal static List<string> sceneNames = new List<string> ();
		static List<Action> builders = new List<Action> ();
		internal static int loaded = -1, pending = -1;
		static bool building;

		public static void AddScene (string name, Action build)
		{
			if (sceneNames.Contains (name))
				return;
			sceneNames.Add (name);
			builders.Add (build);
		}

		/// <summary>
		/// Runs frames for that many unscaled seconds.
		/// </summary>
		public static void Run (float seconds)
		{
			for (int i = (int) Math.Round (seconds / Step); i > 0; i--)
				Frame ();
		}

		static void Frame ()
		{
			LoadPending ();
			// Every frame here lasts a fixed 0.02 s scaled by timeScale, unlike Unity, which
			// measures real frame time. At timeScale 0, scaled waits stop while unscaled ones run
			// on.
			Time.deltaTime = Step * Time.timeScale;
			// Objects activated during a Start start in the same frame.
			for (bool again = true; again;) {
				again = false;
				foreach (var b in Behaviours ())
					if (!b.started && b.gameObject.activeInHierarchy) {
						b.started = again = true;
						Call (b, "Start");
					}
			}
			foreach (var b in Behaviours ())
				if (b.enabled && b.gameObject.activeInHierarchy)
					Call (b, "Update");
			foreach (var job in jobs.ToList ()) {
				if (!jobs.Contains (job))
					continue;
				var holder = job.owner is Component c ? c.gameObject : job.owner as GameObject;
				if (holder != null && holder.destroyed)
					jobs.Remove (job);
				// A zero delay waits for time to run; "next frame" waits are negative.
				else if ((job.left -= job.unscaled ? Step : Time.deltaTime) < 0 && !job.run ())
					jobs.Remove (job);
			}
			LoadPending ();
		}

		static List<MonoBehaviour> Behaviours ()
		{
			return objects.SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ();
		}

		static void LoadPending ()
		{
			if (pending < 0)
				return;
			loaded = pending;
			pending = -1;
			foreach (var o in objects)
				o.destroyed = true;
			objects.Clear ();
			jobs.Clear ();
			building = true;
			builders[loaded] ();
			building = false;
			Console.WriteLine ("scene: " + sceneNames[loaded]);
			foreach (var o in objects.Where (o => o.transform.parent == null).ToList ())
				Wake (o);
		}

		internal static void Wake (GameObject o)
		{
			if (building || !o.activeInHierarchy)
				return;
			foreach (var b in o.components.OfType<MonoBehaviour> ().Where (b => !b.awoken).ToList ()) {
				b.awoken = true;
				Call (b, "Awake");
			}
			foreach (var child in o.transform.children.ToList ())
				Wake (child.gameObject);
		}

		internal static void Call (MonoBehaviour b, string method, params object[] args)
		{
			var m = b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && m.GetParameters ().Length == args.Length)
				m.Invoke (b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal static void Remove (GameObject o)
		{
			if (o == null || o.destroyed)
				return;
			o.transform.parent = null;
			foreach (var child in o.transform.children.ToList ())
				Remove (child.gameObject);
			o.destroyed = true;
			objects.Remove (o);
		}
	}

	/// <summary>
	/// A coroutine, invoke, tween or timed destroy: run is called once left drops below zero, and
	/// the job stays while run returns true.
	/// </summary>
	internal class Job
	{
		internal object owner;
		internal string method;
		internal float left;
		internal bool unscaled;
		internal Func<bool> run;
	}

	public class Object
	{
		public string name;

		public static void Destroy (Object obj)
		{
			Destroy (obj, -1f);
		}

		public static void Destroy (Object obj, float t)
		{
			// Only a GameObject is removed here. Destroying a component passes null to Remove and
			// does nothing, unlike Unity, which removes that component.
			Engine.jobs.Add (new Job { left = t, run = () => { Engine.Remove (obj as GameObject); return false; } });
		}

		public static void DestroyObject (Object obj)
		{
			Destroy (obj);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// The stub makes an empty, active object that has only the name and the pose. Unity
			// copies the original's components, children and active state.
			var clone = new GameObject (original.name + "(Clone)");
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		public static T FindObjectOfType<T> () where T : Component
		{
			return Engine.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).OfType<T> ().FirstOrDefault ();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool isStatic;
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal bool destroyed;
		bool active = true;

		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			transform = (Transform) AddComponent (components.Contains (typeof (RectTransform)) ? typeof (RectTransform) : typeof (Transform));
			foreach (var type in components.Where (t => !typeof (Transform).IsAssignableFrom (t)))
				AddComponent (type);
			Engine.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			active = value;
			Engine.Wake (this);
		}

		public Component AddComponent (Type type)
		{
			var component = (Component) Activator.CreateInstance (type);
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T AddComponent<T> () where T : Component
		{
			return (T) AddComponent (typeof (T));
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			// A tag that is not defined gives an empty array in this stub, while Unity throws.
			return Engine.objects.Where (o => o.tag == tag && o.activeInHierarchy).ToArray ();
		}

		/// <summary>
		/// Calls the method of that name, with that argument, on every script of this object.
		/// </summary>
		public void SendMessage (string methodName, object value)
		{
			// A script without the method, or with another parameter count, is skipped silently
			// here. Unity by default logs an error when no script receives the message.
			foreach (var b in components.OfType<MonoBehaviour> ().ToList ())
				Engine.Call (b, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
	}

	public class Transform : Component
	{
		public Vector3 position;
		/// <summary>
		/// position and localPosition are separate fields that parenting never links, unlike
		/// Unity's.
		/// </summary>
		public Vector3 localPosition;
		public Quaternion rotation;
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
			}
		}

		public void Rotate (Vector3 eulers)
		{
			rotation.eulerAngles = rotation.eulerAngles + eulers;
		}

		public void DetachChildren ()
		{
			foreach (var child in children.ToList ())
				child.parent = null;
		}
	}

	public class RectTransform : Transform { }

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print (object message)
		{
			Console.WriteLine (message);
		}

		public void StartCoroutine (IEnumerator routine)
		{
			var job = new Job { owner = this };
			job.run = () => {
				if (!routine.MoveNext ())
					return false;
				var wait = routine.Current as WaitForSeconds;
				job.left = wait != null ? wait.seconds : -1f;
				return true;
			};
			if (job.run ())
				Engine.jobs.Add (job);
		}

		public void Invoke (string methodName, float time)
		{
			InvokeRepeating (methodName, time, 0f);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			var job = new Job { owner = this, method = methodName, left = time };
			job.run = () => {
				Engine.Call (this, methodName);
				job.left += repeatRate;
				return repeatRate > 0;
			};
			Engine.jobs.Add (job);
		}

		public void CancelInvoke (string methodName)
		{
			Engine.jobs.RemoveAll (j => j.owner == this && j.method == methodName);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }

		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
	}

	/// <summary>
	/// A rotation kept as its Euler angles.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return new Quaternion (); } }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.loaded; } }

		/// <summary>
		/// Takes effect at the end of the frame, or at the next frame when called between frames.
		/// </summary>
		public static void LoadLevel (int index)
		{
			Engine.pending = index;
		}

		public static void LoadLevel (string name)
		{
			LoadLevel (Engine.sceneNames.IndexOf (name));
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine ("open URL: " + url);
		}
	}

	/// <summary>
	/// Saved as key=value lines in PlayerPrefs.txt in the working directory, on every change.
	/// </summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values {
			get {
				if (values == null)
					values = (File.Exists (FileName) ? File.ReadAllLines (FileName) : new string[0])
						.ToDictionary (l => l.Substring (0, l.LastIndexOf ('=')), l => int.Parse (l.Substring (l.LastIndexOf ('=') + 1)));
				return values;
			}
		}

		public static int GetInt (string key, int defaultValue)
		{
			int value;
			return Values.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			Values[key] = value;
			Save ();
		}

		public static void DeleteAll ()
		{
			Values.Clear ();
			Save ();
		}

		public static void Save ()
		{
			File.WriteAllLines (FileName, Values.Select (p => p.Key + "=" + p.Value));
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;

		/// <summary>
		/// Plays nothing, where Unity plays the clip.
		/// </summary>
		public void PlayOneShot (AudioClip clip) { }
	}

	public class Animation : Behaviour
	{
		string playing;

		public void Play (string animation)
		{
			playing = animation;
		}

		public bool IsPlaying (string animation)
		{
			// Stays true for the last name played, since no clip ever ends in this stub; Unity's
			// turns false when the clip finishes.
			return playing == animation;
		}
	}

	public class AudioClip : Object { }
	public class Material : Object { }
	public class Sprite : Object { }
	public class Collider : Component { }

	public class MeshRenderer : Component
	{
		public Material material;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute (string header) { }
	}

	public class SerializeField : Attribute { }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static void LoadScene (string sceneName)
		{
			Application.LoadLevel (sceneName);
		}

		public static Scene GetSceneAt (int index)
		{
			// The index is ignored here and the loaded scene is always returned, where Unity
			// returns the scene at that index.
			return new Scene { name = Engine.sceneNames[Engine.loaded] };
		}
	}
}
