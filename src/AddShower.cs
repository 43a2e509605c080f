/*
 * Requests an Android AdMob interstitial on Start, polls each frame until it reports ready, then
 * displays it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AddShower : MonoBehaviour
{

	void Start ()
	{
		StartCoroutine (ShowAdMob ());
	}

	void Update ()
	{
	}

	private IEnumerator ShowAdMob ()
	{
		AdMobAndroid.requestInterstital ("ca-app-pub-0000000000000000/0000000000");
		while (!AdMobAndroid.isInterstitalReady()) {
			yield return null;
			
		}
		AdMobAndroid.displayInterstital ();
	}
}
