/*
 * Listens for the banner, interstitial and show/hide events that AdmobAdAgent raises statically,
 * and logs each one when debug is on. It also keeps a shared flag that tells whether an
 * interstitial is ready to show. Awake passes the game object and the static _instanceFound flag
 * to AdmobAdAgent.RetainGameObject, then calls AdmobAd.Instance(). The handlers are attached only
 * while the component is enabled.
 */
using UnityEngine;

public class AdmobAdListener : MonoBehaviour
{
	public bool debug = true;
	
	/// <summary>
	/// Static, so every instance of this component shares it; it is handed to RetainGameObject by
	/// reference.
	/// </summary>
	private static bool _instanceFound = false;
	
	/// <summary>
	/// Shared readiness flag for interstitials: set true when one is received, false when loading
	/// fails or one is presented. Dismiss and leave-application events leave it unchanged.
	/// </summary>
	public static bool checkIfLoaded;
	
	void Awake ()
	{
		AdmobAdAgent.RetainGameObject(ref _instanceFound, gameObject, null);
		AdmobAd.Instance(); // initialize 
	}
	
	// Register delegates/events
	void OnEnable ()
	{
		// Every += here needs a matching -= in OnDisable; otherwise a disabled or destroyed
		// listener would stay attached to the static agent events.
		AdmobAdAgent.OnReceiveAd += OnReceiveAd;
		AdmobAdAgent.OnFailedToReceiveAd += OnFailedToReceiveAd;
		AdmobAdAgent.OnPresentScreen += OnPresentScreen;
		AdmobAdAgent.OnDismissScreen += OnDismissScreen;
		AdmobAdAgent.OnLeaveApplication += OnLeaveApplication;
		AdmobAdAgent.OnReceiveAdInterstitial += OnReceiveAdInterstitial;
		AdmobAdAgent.OnFailedToReceiveAdInterstitial += OnFailedToReceiveAdInterstitial;
		AdmobAdAgent.OnPresentScreenInterstitial += OnPresentScreenInterstitial;
		AdmobAdAgent.OnDismissScreenInterstitial += OnDismissScreenInterstitial;
		AdmobAdAgent.OnLeaveApplicationInterstitial += OnLeaveApplicationInterstitial;
		AdmobAdAgent.OnAdShown += OnAdShown;
		AdmobAdAgent.OnAdHidden += OnAdHidden;
	}
	
	// Unregister delegates/events
	void OnDisable ()
	{
		AdmobAdAgent.OnReceiveAd -= OnReceiveAd;
		AdmobAdAgent.OnFailedToReceiveAd -= OnFailedToReceiveAd;
		AdmobAdAgent.OnPresentScreen -= OnPresentScreen;
		AdmobAdAgent.OnDismissScreen -= OnDismissScreen;
		AdmobAdAgent.OnLeaveApplication -= OnLeaveApplication;
		AdmobAdAgent.OnReceiveAdInterstitial -= OnReceiveAdInterstitial;
		AdmobAdAgent.OnFailedToReceiveAdInterstitial -= OnFailedToReceiveAdInterstitial;
		AdmobAdAgent.OnPresentScreenInterstitial -= OnPresentScreenInterstitial;
		AdmobAdAgent.OnDismissScreenInterstitial -= OnDismissScreenInterstitial;
		AdmobAdAgent.OnLeaveApplicationInterstitial -= OnLeaveApplicationInterstitial;
		AdmobAdAgent.OnAdShown -= OnAdShown;
		AdmobAdAgent.OnAdHidden -= OnAdHidden;
	}

	// Banner events

	void OnReceiveAd ()
	{
		if(debug) Debug.Log (GetType () + " - OnReceiveAd() Fired.");
	}
	
	void OnFailedToReceiveAd (string err)
	{
		if(debug) Debug.Log (GetType () + " - OnFailedToReceiveAd() Fired. Error: " + err);
	}
	
	void OnPresentScreen ()
	{
		if(debug) Debug.Log (GetType () + " - OnPresentScreen() Fired.");
	}
	
	void OnDismissScreen ()
	{
		if(debug) Debug.Log (GetType () + " - OnDismissScreen() Fired.");
	}

	void OnLeaveApplication ()
	{
		if(debug) Debug.Log (GetType () + " - OnLeaveApplication() Fired.");
	}

	// Interstitial events

	void OnReceiveAdInterstitial ()
	{
		if(debug) Debug.Log (GetType () + " - OnReceiveAdInterstitial() Fired.");	
		checkIfLoaded = true;
	}
	
	void OnFailedToReceiveAdInterstitial (string err)
	{
		if(debug) Debug.Log (GetType () + " - OnFailedToReceiveAdInterstitial() Fired. Error: " + err);
		// A failed load clears the flag even if an earlier interstitial had been reported ready.
		checkIfLoaded = false;
	}
	
	void OnPresentScreenInterstitial ()
	{
		if(debug) Debug.Log (GetType () + " - OnPresentScreenInterstitial() Fired.");
		// Cleared on presentation, so a shown interstitial does not count as ready again until
		// another OnReceiveAdInterstitial arrives.
		checkIfLoaded = false;
	}
	
	void OnDismissScreenInterstitial ()
	{
		// Dismissing does not restore the flag; a new interstitial must be received first.
		if(debug) Debug.Log (GetType () + " - OnDismissScreenInterstitial() Fired.");
	}

	void OnLeaveApplicationInterstitial ()
	{
		if(debug) Debug.Log (GetType () + " - OnLeaveApplicationInterstitial() Fired.");
	}

	// Other events

	void OnAdShown ()
	{
		if (debug)
			Debug.Log (GetType () + " - OnAdShown() Fired.");
	}

	void OnAdHidden ()
	{
		if (debug)
			Debug.Log (GetType () + " - OnAdHidden() Fired.");
	}
}
