// Stand-in for the AdMob plugin (an ad service, not rebuilt): a load fills at once, and showing a
// loaded interstitial raises its present and dismiss events.
using UnityEngine;

public class AdmobAd
{
	internal static AdmobAd instance;
	private bool interstitialLoaded;

	public static AdmobAd Instance() => instance ??= new AdmobAd();

	public void LoadInterstitialAd(bool isTesting)
	{
		interstitialLoaded = true;
		AdmobAdAgent.OnReceiveAdInterstitial?.Invoke();
	}

	public void ShowInterstitialAd()
	{
		if (!interstitialLoaded)
			return;
		interstitialLoaded = false;
		AdmobAdAgent.OnPresentScreenInterstitial?.Invoke();
		AdmobAdAgent.OnDismissScreenInterstitial?.Invoke();
	}
}

public static class AdmobAdAgent
{
	public static System.Action OnReceiveAd, OnPresentScreen, OnDismissScreen, OnLeaveApplication, OnReceiveAdInterstitial,
		OnPresentScreenInterstitial, OnDismissScreenInterstitial, OnLeaveApplicationInterstitial, OnAdShown, OnAdHidden;
	public static System.Action<string> OnFailedToReceiveAd, OnFailedToReceiveAdInterstitial;
	private static GameObject retained;

	/// <summary>Keeps the first object; a repeat, while that one lives, is destroyed.</summary>
	public static void RetainGameObject(ref bool found, GameObject go, Object[] others)
	{
		if (found && retained)
			Object.Destroy(go);
		else
		{
			found = true;
			retained = go;
		}
	}
}
