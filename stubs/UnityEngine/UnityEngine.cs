// A stand-in for the Unity engine, not the engine: only the members that src/touchControl.cs calls,
// plus the few that the engine's part (example/, tests/) needs to drive it, each doing its plain
// work in memory. No rendering, physics simulation, sound output or scene files.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		// Copies a GameObject with its components into the scene, named as Unity names copies.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject o = (GameObject)original;
			GameObject copy = new GameObject ();
			copy.name = o.name + "(Clone)";
			copy.SetActive (o.activeSelf);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in o.components) {
				copy.Add (c.Copy ());
			}
			return copy;
		}

		public static void Destroy (Object obj)
		{
			if (obj is GameObject g) {
				GameObject.scene.Remove (g);
			}
		}
	}

	public class GameObject : Object {
		// The objects of the loaded scene; prefabs are not in it.
		public static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public Transform transform = new Transform ();
		public bool activeSelf { get; private set; } = true;

		public GameObject ()
		{
			name = "New Game Object";
			scene.Add (this);
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public Component AddComponent (Type componentType)
		{
			return Add ((Component)Activator.CreateInstance (componentType));
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof (T));
		}

		internal Component Add (Component c)
		{
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public static GameObject Find (string name)
		{
			return scene.FirstOrDefault (g => g.activeSelf && g.name == name);
		}

		// How the engine calls a script's own Start and Update, which are private.
		public void SendMessage (string methodName)
		{
			foreach (Component c in components.ToList ()) {
				c.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (c, null);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		internal Component Copy ()
		{
			return (Component)MemberwiseClone ();
		}
	}

	public class MonoBehaviour : Component {
	}

	public class Transform {
		public Vector3 position;
		public Quaternion rotation;
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	public struct Quaternion {
	}

	public enum ForceMode { Impulse }

	public enum KeyCode { None, Space }

	public class Rigidbody : Component {
		public float mass = 1;
		public Vector3 velocity;

		// Only impulses are thrown here: each adds force / mass to the velocity.
		public void AddForce (Vector3 force, ForceMode mode)
		{
			velocity = new Vector3 (velocity.x + force.x / mass, velocity.y + force.y / mass, velocity.z + force.z / mass);
		}
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class Animation : Component {
		public bool isPlaying;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = clip != null;
		}
	}

	public class Camera : Component {
		public static Camera main;
		public float nearClipPlane = 0.3f;
		public float fieldOfView = 60;
		public int pixelWidth = 1280;
		public int pixelHeight = 720;

		// A camera at its position looking down +z: the screen point projected to the depth z.
		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			float height = 2 * position.z * (float)Math.Tan (fieldOfView * Math.PI / 360);
			Vector3 p = transform.position;
			return new Vector3 (p.x + (position.x / pixelWidth - 0.5f) * height * pixelWidth / pixelHeight, p.y + (position.y / pixelHeight - 0.5f) * height, p.z + position.z);
		}
	}

	public class LineRenderer : Component {
		public Vector3[] positions = new Vector3[0];
		public float startWidth, endWidth;

		public void SetVertexCount (int count)
		{
			positions = new Vector3[count];
		}

		public void SetWidth (float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}

		public void SetPosition (int index, Vector3 position)
		{
			positions [index] = position;
		}
	}

	public static class Time {
		public static float timeScale;
	}

	public static class Debug {
		public static void Log (object message)
		{
			Console.Error.WriteLine (message);
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key)
		{
			return ints.GetValueOrDefault (key);
		}

		public static void SetInt (string key, int value)
		{
			ints [key] = value;
		}

		public static void DeleteAll ()
		{
			ints.Clear ();
		}
	}

	// Answered from what the engine's part sets for each frame.
	public static class Input {
		public static int touchCount;
		public static Vector3 mousePosition;
		public static string buttonDown, buttonUp;
		public static KeyCode key;

		public static bool GetButtonDown (string buttonName)
		{
			return buttonName == buttonDown;
		}

		public static bool GetButtonUp (string buttonName)
		{
			return buttonName == buttonUp;
		}

		public static bool GetKey (KeyCode k)
		{
			return k != KeyCode.None && k == key;
		}
	}

	public static class Application {
		public static string loadedLevelName = "Level";
		// The engine's part: loads the named level into the emptied scene.
		public static Action<string> onLoadLevel;

		public static void LoadLevel (string name)
		{
			GameObject.scene.Clear ();
			onLoadLevel (name);
		}
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ISocialPlatform {
	}
}
