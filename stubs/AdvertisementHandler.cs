// Stand-in for the ad service: no ad is fetched or shown; it prints and keeps whether ads show.
using UnityEngine;

public static class AdvertisementHandler
{
	public static bool showing;

	public static void ShowAds() { showing = true; Debug.Log("Ads: shown"); }
	public static void HideAds() { showing = false; Debug.Log("Ads: hidden"); }
}
