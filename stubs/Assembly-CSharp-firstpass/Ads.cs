// Stand-ins for the ad networks' Unity plug-ins (AdController, Chartboost, Heyzap): they show
// nothing and earn nothing; each call is written to the player log.
using UnityEngine;

public static class AdController
{
	public const int TYPE_DISPLAY = 1;

	public static void initAdWithSectionId(string sectionId, int type)
	{
		Debug.Log("AdController.initAdWithSectionId " + sectionId + " " + type);
	}

	public static void loadAdToCache()
	{
		Debug.Log("AdController.loadAdToCache");
	}

	public static void loadAd()
	{
		Debug.Log("AdController.loadAd");
	}
}

namespace Chartboost
{
	public static class CBBinding
	{
		public static void init(string appId, string appSignature)
		{
			Debug.Log("Chartboost.CBBinding.init " + appId);
		}

		public static void showInterstitial(string location)
		{
			Debug.Log("Chartboost.CBBinding.showInterstitial " + location);
		}
	}
}

public static class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 0;

	public static void start(string publisherId, int options)
	{
		Debug.Log("HeyzapAds.start " + publisherId);
	}
}

public static class HZInterstitialAd
{
	public static void show(string tag)
	{
		Debug.Log("HZInterstitialAd.show " + tag);
	}
}
