// The start: plays the Unity player's part. It builds what the scenes hold, then runs a frame for each typed line.
using System;
using System.Reflection;
using UnityEngine;

public static class Player
{
	public static void Main ()
	{
		// Scene names map to builders; Application.Frame builds a requested scene only after the
		// frame that asked for it, clearing the old scene first.
		Application.scenes = new () { { "Splash", Splash }, { "new_Menu", Menu } };
		Application.LoadLevel ("Splash");
		// LoadLevel only records the name, so this empty frame is what builds Splash.
		Application.Frame (0);
		for (string line; (line = Console.ReadLine ()) != null;) {
			string[] word = line.Split (' ');
			// Both inputs are reset on every line, so a press or click lasts exactly one frame;
			// "click x y" is in pixels from the top left.
			Input.key = word [0] == "escape" ? KeyCode.Escape : null;
			Input.click = word [0] == "click" ? new Vector3 (float.Parse (word [1]), float.Parse (word [2]), 0) : null;
			// "wait s" makes one frame that lasts s seconds of game time; any other line lasts
			// 0.02 s.
			if (!Application.Frame (word [0] == "wait" ? float.Parse (word [1]) : 0.02f))
				return;
		}
	}

	static void Splash ()
	{
		new GameObject ("Splash").AddComponent<SplashScreenLoader> ().background = new Texture { name = "splash" };
	}

	static void Menu ()
	{
		GameObject platform = new GameObject ("platform");
		for (int i = 0; i < 3; i++)
			new GameObject ("car" + i).transform.parent = platform.transform;
		MainMenu menu = new GameObject ("MainMenu").AddComponent<MainMenu> ();
		menu.platform = platform;
		menu.spinSpeed = 30;
		menu.LockedCarIcon = new Texture { name = "LockedCarIcon" };
		// Each GUIStyle field gets a style named after the field, so printed button lines show
		// which style drew them.
		foreach (FieldInfo field in typeof (MainMenu).GetFields ())
			if (field.FieldType == typeof (GUIStyle))
				field.SetValue (menu, new GUIStyle { name = field.Name });
	}
}
