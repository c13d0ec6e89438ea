// Plain stand-in for the ad service: shows no ad, only writes which one was asked for.
using UnityEngine;

public static class AdsTest
{
	public static void InitializAds() { Debug.Log("ads initialised"); }
	public static void _ShowAdmobInterstitial() { Debug.Log("ad: AdMob interstitial"); }
	public static void _ShowLeadboltInterstitial() { Debug.Log("ad: Leadbolt interstitial"); }
}
