// Stand-in for the Unity engine, which can't be had here: a plain host with only the types and members that
// src/ and example/ use, and the engine's own part, a scene of the objects made and a player loop that runs
// their scripts frame by frame. There is no renderer, no sound and no device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			GameObject clone = Clone(original);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		static GameObject Clone(GameObject original) {
			GameObject clone = new GameObject(original.name);
			clone.SetActive(original.activeSelf);
			clone.transform.localScale = original.transform.localScale;
			for (int i = 0; i < original.transform.childCount; i++) {
				Clone(original.transform.GetChild(i).gameObject).transform.parent = clone.transform;
			}
			return clone;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			PlayerLoop.scene.Add(this);
		}

		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) { activeSelf = value; }
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		internal IEnumerable<MonoBehaviour> scripts => components.OfType<MonoBehaviour>().ToArray();

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	public class Transform : Component {
		readonly List<Transform> children = new List<Transform>();
		Transform mParent;
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Transform parent {
			get { return mParent; }
			set { mParent?.children.Remove(this); mParent = value; value?.children.Add(this); }
		}
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
	}

	public record struct Vector3(float x, float y, float z) {
		public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
	}

	public record struct Quaternion(float x, float y, float z, float w) {
		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);
	}

	public record struct Rect(float x, float y, float width, float height);

	public record struct Color(float r, float g, float b, float a) {
		public static Color white => new Color(1f, 1f, 1f, 1f);
		public static Color blue => new Color(0f, 0f, 1f, 1f);
	}

	public class Camera : Behaviour {
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public float orthographicSize = 5f;

		public static Camera main => PlayerLoop.scene.FirstOrDefault(o => o.tag == "MainCamera")?.GetComponent<Camera>();

		// Orthographic, unrotated: the view is orthographicSize * 2 world units high, centred on the camera.
		public Vector3 WorldToScreenPoint(Vector3 point) {
			float width = rect.width * Screen.width, height = rect.height * Screen.height;
			float pixelsPerUnit = height / (orthographicSize * 2f);
			return new Vector3(rect.x * Screen.width + width / 2f + (point.x - transform.position.x) * pixelsPerUnit,
				rect.y * Screen.height + height / 2f + (point.y - transform.position.y) * pixelsPerUnit,
				point.z - transform.position.z);
		}
	}

	public class AudioSource : Behaviour {
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; Console.WriteLine(gameObject.name + ": play"); }
		public void Stop() { isPlaying = false; Console.WriteLine(gameObject.name + ": stop"); }
	}

	public static class Screen {
		public static int width = 1080, height = 1920;
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Application {
		public static bool runInBackground;

		// No renderer: the capture is a blank placeholder file.
		public static void CaptureScreenshot(string filename) {
			File.WriteAllBytes(filename, new byte[0]);
			Console.WriteLine("screenshot: " + filename);
		}
	}

	public static class Time {
		public static float deltaTime, realtimeSinceStartup;
	}

	public static class Handheld {
		public static void Vibrate() { Console.WriteLine("vibrate"); }
	}

	public static class Resources {
		// The art is not here: each prefab is a blank placeholder of that name with one child of unit scale, kept
		// out of the scene.
		public static Object Load(string path) {
			GameObject prefab = new GameObject(path), child = new GameObject("model");
			child.transform.parent = prefab.transform;
			PlayerLoop.scene.Remove(prefab);
			PlayerLoop.scene.Remove(child);
			return prefab;
		}
	}

	public class ExecuteInEditMode : Attribute {}

	public class RequireComponent : Attribute {
		public RequireComponent(Type type) {}
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {}
	}

	/// <summary>
	/// The engine's own part: the scene, and the frames that run Start once, then Update, then LateUpdate on each
	/// enabled script of an active object.
	/// </summary>
	public static class PlayerLoop {
		public static readonly List<GameObject> scene = new List<GameObject>();

		// A new run of the game: no objects, and the settings that the game makes are undone.
		public static void Clear() {
			scene.Clear();
			Time.realtimeSinceStartup = 0f;
			Application.runInBackground = false;
			Screen.sleepTimeout = 0;
		}

		public static void Frame(float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.realtimeSinceStartup += deltaTime;
			foreach (MonoBehaviour script in Running()) {
				if (!script.started) {
					script.started = true;
					Call(script, "Start");
				}
				Call(script, "Update");
			}
			foreach (MonoBehaviour script in Running()) {
				if (script.started) Call(script, "LateUpdate");
			}
		}

		static IEnumerable<MonoBehaviour> Running() {
			foreach (GameObject o in scene.ToArray()) {
				foreach (MonoBehaviour script in o.scripts) {
					if (script.enabled && o.activeInHierarchy) yield return script;
				}
			}
		}

		static void Call(MonoBehaviour script, string method) {
			MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			info?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
