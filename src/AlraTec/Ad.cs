/*
 * The Bridge property builds, on first use, a receiver object named AlraTec that carries this
 * component and survives scene loads. It then registers that name with the native bridge for
 * interstitials and the banner, and every public call goes through it. Native callbacks reach the
 * private On methods as messages by name. These forward to the nested classes' internal methods,
 * and those raise the static events.
 */
using UnityEngine;
using FenriVo;

namespace AlraTec
{
	/// <summary>
	/// Ads through the platform layer. The receiver object lives across scene loads; the native side
	/// calls its methods by name, and they raise the events.
	/// </summary>
	public class Ad : MonoBehaviour
	{
		public const string ReceiverName = "AlraTec";

		static INativeBridge bridge;

		public static event EmptyEventHandler CrossClicked;

		internal static INativeBridge Bridge
		{
			get
			{
				// The first public call of any kind builds the receiver. Later calls reuse the
				// stored bridge.
				if (bridge == null)
				{
					GameObject receiver = new GameObject(ReceiverName);
					// Without this, a scene load would destroy the receiver, and callbacks sent to
					// ReceiverName would find no object.
					DontDestroyOnLoad(receiver);
					receiver.AddComponent<Ad>();
					bridge = new NativeBridge();
					bridge.SetInterstitialListener(ReceiverName);
					bridge.AddAdListener(ReceiverName, "banner");
				}
				return bridge;
			}
		}

		public static void EnableCross(bool debugMode)
		{
			Bridge.DebugMode = debugMode;
			Bridge.EnableCross(ReceiverName);
		}

		public static class Interstitial
		{
			public static event EmptyEventHandler Impression;
			public static event EmptyEventHandler Finished;
			public static event EmptyEventHandler VideoImpression;
			public static event EmptyEventHandler VideoFinished;

			public static void ShowInterstitial() { Bridge.ShowInterstitial(); }

			public static bool IsInterstitialLoaded() { return Bridge.IsInterstitialReady(); }

			public static bool IsVideoLoaded() { return Bridge.IsRewardedVideoReady(); }

			internal static void Raise(EmptyEventHandler handler)
			{
				// An event with no subscriber is null, and this check keeps raising it from
				// throwing.
				if (handler != null) handler();
			}

			internal static void Shown() { Raise(Impression); }

			internal static void Closed() { Raise(Finished); }

			internal static void VideoShown() { Raise(VideoImpression); }

			internal static void VideoClosed() { Raise(VideoFinished); }
		}

		public static class Banner
		{
			public static event EmptyEventHandler Click;

			public static void DisableAd() { Bridge.DisableAd(ReceiverName); }

			public static bool IsAdDisabled() { return Bridge.IsAdDisabled(); }

			/// <summary>
			/// The banner's event goes through Interstitial.Raise for the same null check.
			/// </summary>
			internal static void Clicked() { Interstitial.Raise(Click); }
		}

		/// <summary>
		/// The native side calls these by method name, so renaming any of them cuts off its event.
		/// </summary>
		void OnInterstitialShown() { Interstitial.Shown(); }

		void OnInterstitialClosed() { Interstitial.Closed(); }

		void OnVideoShown() { Interstitial.VideoShown(); }

		void OnVideoClosed() { Interstitial.VideoClosed(); }

		void OnBannerClicked() { Banner.Clicked(); }

		void OnCrossClicked() { Interstitial.Raise(CrossClicked); }
	}
}
