// Stand-in for the AdMob plugin's banner components: showing or hiding an ad is only logged.
using UnityEngine;

public class AndroidAdMobBannerInterstitial : MonoBehaviour {
	public void ShowBanner() {
		EngineHost.AddLog("AdMob: full-screen ad shown");
	}
}

public class AndroidAdMobBanner : MonoBehaviour {
	public void HideBanner() {
		EngineHost.AddLog("AdMob: banner hidden");
	}
}
