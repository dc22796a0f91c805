// A stand-in for the Unity engine: only the members that the game's scripts call, doing their
// plain work outside the engine. The host, example/, builds the scenes and runs the frames through
// the lower-case static fields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		/// <summary>
		/// Removes only a GameObject, at once. A component passed here stays, whereas Unity
		/// destroys components too and waits until after the current Update.
		/// </summary>
		public static void Destroy(Object obj) {
			GameObject.scene.Remove(obj as GameObject);
		}
	}

	public class GameObject : Object {
		public static List<GameObject> scene = new List<GameObject>();
		public List<Component> components = new List<Component>();
		public int layer;
		public Rect? box;
		public GameObject(string name) {
			this.name = name;
			scene.Add(this);
		}
		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}
	public class Behaviour : Component {
		public bool enabled = true;
	}
	public class MonoBehaviour : Behaviour { }
	public class Canvas : Behaviour { }
	public class Transform : Component {
		public Vector3 position;
	}
	public class Collision2D {
		public GameObject gameObject;
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		/// <summary>
		/// Adds the force straight onto the velocity, with no mass or time step, unlike Unity's
		/// default force mode.
		/// </summary>
		public void AddForce(Vector2 force) {
			velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
		}
	}
	public class Animator : Behaviour {
		public void Play(string stateName) {
			Console.WriteLine("animation: " + stateName);
		}
	}
	public class AudioClip : Object { }
	public class AudioSource : Behaviour {
		public void PlayOneShot(AudioClip clip, float volumeScale) {
			Console.WriteLine("sound: " + clip.name);
		}
	}
	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine("log: " + message);
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
		public static implicit operator Vector2(Vector3 v) {
			return new Vector2(v.x, v.y);
		}
	}
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}
	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
	public struct LayerMask {
		public int value;
	}

	public static class Physics2D {
		// True when a solid box on a layer in the mask lies within the radius of the point.
		public static bool OverlapCircle(Vector2 point, float radius, LayerMask layerMask) {
			// Returns a bool here; Unity's OverlapCircle returns the Collider2D it finds, or null.
			foreach (GameObject g in GameObject.scene) {
				if (g.box is Rect b && (layerMask.value & 1 << g.layer) != 0) {
					float dx = Math.Max(0, Math.Max(b.x - point.x, point.x - b.x - b.width));
					float dy = Math.Max(0, Math.Max(b.y - point.y, point.y - b.y - b.height));
					if (dx * dx + dy * dy <= radius * radius) return true;
				}
			}
			return false;
		}
	}

	public enum KeyCode { Space, P, Escape }
	public static class Input {
		public static KeyCode? down;
		public static bool GetKeyDown(KeyCode key) {
			return down == key;
		}
	}
	public static class Time {
		/// <summary>
		/// Nothing here reads timeScale, so setting it to 0 stops no motion, unlike in Unity.
		/// </summary>
		public static float timeScale = 1f;
	}

	public static class GUI {
		public static List<string> drawn = new List<string>();
		public static string clicked;
		public static void Box(Rect position, string text) {
			drawn.Add("== " + text + " ==");
		}
		public static bool Button(Rect position, string text) {
			drawn.Add("[" + text + "]");
			return text == clicked;
		}
	}

	public static class Application {
		public static string[] scenes;
		public static int loadedLevel;
		public static int? pending;
		public static bool quit;
		public static void LoadLevel(string name) {
			int index = Array.IndexOf(scenes, name);
			if (index < 0) Console.WriteLine("no scene named " + name);
			else pending = index;
		}
		public static void LoadLevel(int index) {
			pending = index;
		}
		public static void Quit() {
			quit = true;
		}
	}

	// Keeps int values; Save writes them to a file in the application data folder, read back on the next run.
	public static class PlayerPrefs {
		static Dictionary<string, int> values;
		static string file => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "playerprefs.txt");
		static Dictionary<string, int> Values => values ??= File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();
		public static int GetInt(string key) {
			return Values.TryGetValue(key, out int value) ? value : 0;
		}
		public static void SetInt(string key, int value) {
			Values[key] = value;
		}
		public static void Save() {
			File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
		}
	}
}

namespace UnityEngine.UI {
	public class Button : Behaviour { }
	public class Text : Behaviour {
		public string text;
	}
}
