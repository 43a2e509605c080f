/*
 * Shows a splash screen. OnGUI stretches the background texture across the whole screen, while a
 * coroutine waits three seconds and then loads the new_Menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SplashScreenLoader : MonoBehaviour
{
	public Texture background;

	void Start ()
	{
		StartCoroutine (LoadScene ("new_Menu", 3));
	}
	
	void OnGUI ()
	{
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), background);
	}

	private IEnumerator LoadScene (string sceneName, int time)
	{
		yield return new WaitForSeconds (time);
		Application.LoadLevel (sceneName);
	}


}
