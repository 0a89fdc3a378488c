// Stand-in for the Unity engine (namespace UnityEngine), which is not rebuilt here: only the members
// that the game's scripts call, plus what the host example needs to drive them. Nothing is drawn;
// a tap that the host hands to GUI is taken by the first control whose rect holds it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		public static implicit operator bool (Object o) {
			return (object)o != null;
		}

		// Copies a GameObject with its components; given a component, returns the copy's matching one.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			Component part = original as Component;
			GameObject source = part ? part.gameObject : (GameObject)original;
			GameObject copy = (GameObject)source.MemberwiseClone();
			copy.components = new List<Component>();
			foreach (Component c in source.components) {
				Component d = (Component)c.MemberwiseClone();
				d.gameObject = copy;
				copy.components.Add(d);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return part ? copy.components[source.components.IndexOf(part)] : copy;
		}
	}

	public class GameObject : Object {
		public List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf = true;

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform>();
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public Component AddComponent (Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components) {
				if (c is T) return (T)c;
			}
			return null;
		}

		// Calls the named method, public or private, on each component that has it, as the engine
		// calls Awake, Start, Update, OnGUI and OnTriggerEnter.
		public void SendMessage (string methodName, object value = null) {
			foreach (Component c in components.ToArray()) {
				MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m != null) m.Invoke(c, value == null ? null : new object[] { value });
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component { }

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
	}

	public class Camera : Component {
		public float farClipPlane;
	}

	public class Collider : Component { }

	public class GUITexture : Component {
		public Rect pixelInset;
	}

	public class GUIText : Component {
		public Vector2 pixelOffset;
		public int fontSize;
		public string text;
	}

	public class GUIStyle { }

	public class Texture2D : Object { }

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion {
		public static readonly Quaternion identity = new Quaternion();
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Matrix4x4 {
		public float m00, m11, m03, m13;

		// Scale and translation only: the scripts pass no rotation but Quaternion.identity.
		public static Matrix4x4 TRS (Vector3 pos, Quaternion q, Vector3 s) {
			return new Matrix4x4 { m00 = s.x, m11 = s.y, m03 = pos.x, m13 = pos.y };
		}
	}

	public static class Screen {
		public static int width = 480;
		public static int height = 320;
	}

	public static class GUI {
		public static Matrix4x4 matrix;
		// The host's tap for this GUI pass, in screen pixels from the top left.
		public static Vector2? tap;

		// True when the tap, mapped through matrix, lies in the rect; the control takes the tap.
		static bool Take (Rect r, out float x) {
			x = 0;
			if (tap == null) return false;
			x = (tap.Value.x - matrix.m03) / matrix.m00;
			float y = (tap.Value.y - matrix.m13) / matrix.m11;
			if (x < r.x || y < r.y || x >= r.x + r.width || y >= r.y + r.height) return false;
			tap = null;
			return true;
		}

		public static bool Button (Rect position, string text, GUIStyle style) {
			float x;
			return Take(position, out x);
		}

		public static bool Toggle (Rect position, bool value, string text, GUIStyle style) {
			float x;
			return Take(position, out x) ? !value : value;
		}

		public static float HorizontalSlider (Rect position, float value, float leftValue, float rightValue) {
			float x;
			return Take(position, out x) ? leftValue + (rightValue - leftValue) * (x - position.x) / position.width : value;
		}
	}

	public static class PlayerPrefs {
		public static Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey (string key) {
			return values.ContainsKey(key);
		}

		public static int GetInt (string key) {
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : 0;
		}

		public static float GetFloat (string key) {
			object v;
			return values.TryGetValue(key, out v) && v is float ? (float)v : 0;
		}

		public static void SetInt (string key, int value) {
			values[key] = value;
		}

		public static void SetFloat (string key, float value) {
			values[key] = value;
		}
	}

	public static class Application {
		public static string loadedLevelName;
		public static bool quitCalled;

		public static void LoadLevel (string name) {
			loadedLevelName = name;
		}

		public static void Quit () {
			quitCalled = true;
		}
	}

	public static class Time {
		public static float time;
		public static float timeScale = 1;
	}

	public static class Mathf {
		public static float Round (float f) {
			return (float)Math.Round(f);
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public enum QualityLevel { Fastest, Good, Beautiful }

	public static class QualitySettings {
		public static QualityLevel currentLevel;
	}
}
