/*
 * Shows an interstitial on a repeating timer or when listed buttons are clicked, and wraps it in a
 * pause screen. PauseApp sets PlayerPrefs "FSPaused", runs the static pause actions and wires the
 * pause screen's button to UnpauseApp. UnpauseApp unwires it, clears the flag, runs the unpause
 * actions and restarts the timer. Interstitial impressions and banner clicks both lead into
 * PauseApp.
 */
using UnityEngine;
using System.Collections.Generic;

public class FullScreenBannerController : MonoBehaviour {

	public delegate void Action();

	/// <summary>
	/// Static, so registered actions are shared by every instance and outlive scene loads.
	/// </summary>
	static List<Action> pauseActions = new List<Action>();
	static List<Action> unpauseActions = new List<Action>();

	public UIButton[] buttonsToShowFSBanner;
	public GameObject pauseScreen;

	public bool isTest;
	public bool showBannerAfterTime = true;
	public float bannerShowTime = 60f;


	void Start()
	{
		SetBtnsDelegate();

		if (showBannerAfterTime)
			Invoke("ShowFullScreenBanner", bannerShowTime);

		AlraTec.Ad.Interstitial.Impression += InterstitialImpression;
		AlraTec.Ad.Banner.Click += BannerClick;
	}

    void BannerClick()
    {
      
        PauseApp();
    }

	void SetBtnsDelegate()
	{
		// Each listed button runs the same show-or-reschedule logic as the timer.
		if (buttonsToShowFSBanner.Length > 0)
		{
			foreach(UIButton button in buttonsToShowFSBanner)
                EventDelegate.Add(button.onClick, delegate
                {
                    ShowFullScreenBanner();
                });
		}
	}

	public void ShowFullScreenBanner()
	{
		if (isTest) {
            // Test mode shows the pause screen without needing a loaded interstitial.
            PauseApp();
		}
		if (AlraTec.Ad.Interstitial.IsInterstitialLoaded()) {
            AlraTec.AlraTec.OnApplicationInactive();
		}
		// With no interstitial loaded, the timer runs again; after a pause, UnpauseApp restarts it.
		else if (!isTest && !IsInvoking("ShowFullScreenBanner")) {
			StartNextBanner();
		}
    }

	public void InterstitialImpression()
	{
        // The FSPaused check keeps a second impression from pausing again while the pause screen
        // is already up; with showBannerAfterTime off, impressions never pause.
        if (showBannerAfterTime && PlayerPrefs.GetInt("FSPaused") == 0)
        {
            PauseApp ();
		}
	}

	public void StartNextBanner()
	{
		if (showBannerAfterTime)
			Invoke("ShowFullScreenBanner", bannerShowTime);
	}

	public void UnpauseApp()
	{
        // Undoes the registration made by InitPauseEvent before the screen is hidden.
        EventDelegate.Remove(pauseScreen.GetComponentInChildren<UIButton>().onClick, new EventDelegate.Callback(UnpauseApp));
		pauseScreen.SetActive(false);
        PlayerPrefs.SetInt("FSPaused", 0);
		CallActions(unpauseActions);
		StartNextBanner();
	}

	public void PauseApp()
	{
        PlayerPrefs.SetInt("FSPaused", 1);
		CallActions(pauseActions);
		pauseScreen.SetActive(true);
		InitPauseEvent();
	}

	public static void AddPauseAction(Action method)
	{
		pauseActions.Add(method);
	}

	public static void AddUnpauseAction(Action method)
	{
		unpauseActions.Add(method);
	}

	void CallActions(List<Action> actions)
	{
		foreach(Action action in actions)
		{
			action();
		}
	}

	void InitPauseEvent()
	{
        EventDelegate.Add(pauseScreen.GetComponentInChildren<UIButton>().onClick, new EventDelegate.Callback(UnpauseApp)); 
	}

	private void OnDestroy()
	{
		AlraTec.Ad.Interstitial.Impression -= InterstitialImpression;
		AlraTec.Ad.Banner.Click -= BannerClick;
	}
}
