// A plain stand-in for the AdMob Android plug-in, which can't be had here: no ad network; a request makes an
// interstitial ready, and displaying it prints a line.
using System;

public static class AdMobAndroid
{
	static string adUnit;

	public static void requestInterstital (string adUnitId)
	{
		adUnit = adUnitId;
	}

	public static bool isInterstitalReady ()
	{
		return adUnit != null;
	}

	public static void displayInterstital ()
	{
		Console.WriteLine ("interstitial " + adUnit);
		adUnit = null;
	}
}
