// Stand-in for the ad network's native layer behind AlraTec.Ad (AlraTec.INativeBridge). It keeps
// the interstitial receiver's name and calls back through it as the native side does, by
// SendMessage to the receiver object. An interstitial stays until the host's `send` closes it;
// banner and cross-promo clicks come through `send` to the receiver names that it prints.
using UnityEngine;

namespace AlraTec
{
	internal class NativeBridge : INativeBridge
	{
		string interstitialReceiver;
		bool adDisabled;

		public bool DebugMode { get; set; }

		public void SetUserInfo(string userInfo) { }

		public void NewSceneEvent() { }

		public void PauseSceneEvent() { }

		public void ResumeSceneEvent() { }

		/// <summary>An inactive app is the ad network's cue to show an interstitial.</summary>
		public void ApplicationInactiveEvent() { ShowInterstitial(); }

		public void OrientationChangeEvent() { }

		public void AddAdListener(string gameObjectName, string bannerType)
		{
			Debug.Log("[ad network] " + bannerType + " shows (click: send " + gameObjectName + " OnBannerClicked)");
		}

		public void RemoveAdListener(string gameObjectName, string bannerType) { }

		public void EnableCross(string gameObjectName)
		{
			Debug.Log("[ad network] cross promo shows (click: send " + gameObjectName + " OnCrossClicked)");
		}

		public bool IsAdDisabled() { return adDisabled; }

		public void DisableAd(string gameObjectName)
		{
			adDisabled = true;
			Debug.Log("[ad network] ads disabled");
		}

		public void EnableAd(string gameObjectName) { adDisabled = false; }

		public bool SetInterstitialListener(string gameObjectName)
		{
			interstitialReceiver = gameObjectName;
			return true;
		}

		public void RemoveInterstitialListener() { interstitialReceiver = null; }

		public bool IsInterstitialReady() { return true; }

		public void ShowInterstitial()
		{
			if (adDisabled)
			{
				Debug.Log("[ad network] ads are disabled: no interstitial");
				return;
			}
			Debug.Log("[ad network] interstitial shows (close: send " + interstitialReceiver + " OnInterstitialClosed)");
			Send(interstitialReceiver, "OnInterstitialShown");
		}

		public void ShowMandatoryInterstitial() { ShowInterstitial(); }

		public void ShowInterstitialOnExit() { ShowInterstitial(); }

		public int TimeAfterInterstitial() { return 0; }

		public void ShowRewardedVideo()
		{
			Debug.Log("[ad network] rewarded video shows (close: send " + interstitialReceiver + " OnVideoClosed)");
			Send(interstitialReceiver, "OnVideoShown");
		}

		public bool IsRewardedVideoReady() { return true; }

		public int GetBannerWidth() { return 0; }

		public int GetBannerHeight() { return 0; }

		public void ShowInnerInApp() { }

		public void BuyInnerInApp() { }

		public void RestoreInnerInApp() { }

		static void Send(string receiver, string method)
		{
			GameObject go = receiver == null ? null : GameObject.Find(receiver);
			if (go != null) go.SendMessage(method);
		}
	}
}
