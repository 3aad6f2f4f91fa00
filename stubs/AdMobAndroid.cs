// Stand-in for the AdMob Android plug-in: no ad service is reached. A request makes one interstitial
// ready, and showing it prints a line and uses it up.
using System;

public static class AdMobAndroid {

	private static bool isReady;

	public static void requestInterstital(string adUnitId) {
		isReady = true;
	}

	public static bool isInterstitalReady() {
		return isReady;
	}

	public static void displayInterstital() {
		Console.WriteLine("interstitial shown");
		isReady = false;
	}
}
