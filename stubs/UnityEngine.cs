// A plain stand-in for the Unity engine, which can't be had here: the members that src/ and the start use, and a
// player loop run a frame at a time, with no renderer: GUI calls and active objects print a line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public string name;
		public GUIStyleState normal = new ();
	}

	public enum KeyCode
	{
		Escape
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString ()
		{
			return $"{x:0} {y:0} {width:0} {height:0}";
		}
	}

	public struct Vector3
	{
		public static Vector3 up = new Vector3 (0, 1, 0);
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator * (Vector3 v, float f)
		{
			return new Vector3 (v.x * f, v.y * f, v.z * f);
		}
	}

	public static class Time
	{
		public static float deltaTime, time;
		public static int frameCount;
	}

	public static class Screen
	{
		public static int width = 800, height = 600;
	}

	public class GameObject : Object
	{
		// The objects of the loaded scene.
		public static List<GameObject> scene = new ();
		public Transform transform;
		public bool activeSelf = true;
		public List<MonoBehaviour> components = new ();

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			scene.Add (this);
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T> () where T : MonoBehaviour, new ()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}
	}

	public class Transform
	{
		public GameObject gameObject;
		public Transform parent;
		// The turn about the y axis, in degrees.
		public float turn;

		public int childCount
		{
			get { return GameObject.scene.Count (o => o.transform.parent == this); }
		}

		public Transform FindChild (string name)
		{
			return GameObject.scene.Find (o => o.transform.parent == this && o.name == name)?.transform;
		}

		public void Rotate (Vector3 eulers)
		{
			turn = (turn + eulers.y) % 360;
		}
	}

	public class MonoBehaviour : Object
	{
		public GameObject gameObject;
		bool started;
		// Each running coroutine, with the frame it last yielded in and the game time it waits for.
		List<(IEnumerator routine, int frame, float until)> coroutines = new ();

		public void StartCoroutine (IEnumerator routine)
		{
			if (routine.MoveNext ())
				coroutines.Add ((routine, Time.frameCount, routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0));
		}

		void Call (string method)
		{
			GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, null);
		}

		static List<MonoBehaviour> Active ()
		{
			return GameObject.scene.Where (o => o.activeSelf).SelectMany (o => o.components).ToList ();
		}

		// The player loop for one frame: Start and Update, then the coroutines whose wait is over, then OnGUI twice,
		// as the engine calls it more than once a frame; only the first pass takes the click.
		internal static void Frame ()
		{
			foreach (MonoBehaviour behaviour in Active ()) {
				if (!behaviour.started) {
					behaviour.started = true;
					behaviour.Call ("Start");
				}
				behaviour.Call ("Update");
			}
			foreach (MonoBehaviour behaviour in Active ())
				foreach (var c in behaviour.coroutines.ToList ())
					if (c.frame < Time.frameCount && c.until <= Time.time) {
						behaviour.coroutines.Remove (c);
						behaviour.StartCoroutine (c.routine);
					}
			for (int pass = 0; pass < 2; pass++, Input.click = null)
				foreach (MonoBehaviour behaviour in Active ())
					behaviour.Call ("OnGUI");
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> values = new ();

		public static bool HasKey (string key)
		{
			return values.ContainsKey (key);
		}

		public static int GetInt (string key, int defaultValue)
		{
			return values.TryGetValue (key, out int value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			values [key] = value;
		}

		public static void DeleteAll ()
		{
			values.Clear ();
		}
	}

	public static class Resources
	{
		// The texture named path when path.png is in the art folder beside the program.
		public static Object Load (string path)
		{
			return File.Exists (Path.Combine (AppContext.BaseDirectory, "Resources", path + ".png")) ? new Texture2D { name = path } : null;
		}
	}

	public static class Input
	{
		// What the frame's typed line pressed, or where it clicked, in pixels from the top left.
		public static KeyCode? key;
		public static Vector3? click;

		public static bool GetKeyDown (KeyCode code)
		{
			return key == code;
		}
	}

	public static class GUI
	{
		public static bool Button (Rect position, string text, GUIStyle style)
		{
			Console.WriteLine ("button " + style.name + " " + style.normal.background?.name + " " + position);
			return Input.click is Vector3 c && c.x >= position.x && c.x < position.x + position.width && c.y >= position.y && c.y < position.y + position.height;
		}

		public static void DrawTexture (Rect position, Texture image)
		{
			Console.WriteLine ("texture " + image?.name + " " + position);
		}
	}

	public static class Application
	{
		// What the start builds for each scene in the build.
		public static Dictionary<string, Action> scenes;
		static string level;
		static bool quit;

		public static void Quit ()
		{
			quit = true;
		}

		public static void LoadLevel (string name)
		{
			level = name;
		}

		// Runs one frame that lasts the given game time, prints each active object, then loads the scene asked for.
		// False once the frame has quit.
		public static bool Frame (float time)
		{
			quit = false;
			Time.frameCount++;
			Time.deltaTime = time;
			Time.time += time;
			MonoBehaviour.Frame ();
			foreach (GameObject o in GameObject.scene.Where (o => o.activeSelf))
				Console.WriteLine (o.name + " " + o.transform.turn);
			if (level != null) {
				if (scenes.TryGetValue (level, out Action build)) {
					GameObject.scene.Clear ();
					build ();
				} else
					Console.WriteLine ("scene " + level + " is not part of this project");
				level = null;
			}
			return !quit;
		}
	}
}
