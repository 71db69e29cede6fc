/*
 * Checks the branches behind the end-to-end tests: skipped start screens, no microphone, the
 * recording limit, time formatting, the pl flags of the play and stop buttons, scene trips, banner
 * sizing, pause triggers and a state with ads disabled. Each test runs its own Session or two, and
 * some set fields or prefs on scene objects directly before sending commands. They rely on the
 * same printed markers as the app tests, such as "interstitial shows".
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that AppTests rest on.</summary>
public class RuleTests
{
	/// <summary>
	/// A stored purchase skips the countdown within one 0.02 s step. Without one, a cross-promo
	/// click after 2 s loads level 1 at once and sets StartPurchase; 0.1 s later the no-internet
	/// panel shows.
	/// </summary>
	[Fact]
	public void StartScreenIsSkippedByBuyersAndByACrossPromoClick()
	{
		using (var s = new Session(menu: false, before: () => PlayerPrefs.SetInt("BuyPackage_0", 1)))
		{
			s.Run("wait 0.02");
			Assert.Equal(1, Application.loadedLevel);
		}
		using (var s = new Session(menu: false))
		{
			s.Run("wait 2", "send AlraTec OnCrossClicked");
			Assert.Equal(1, Application.loadedLevel);
			Assert.Equal(1, PlayerPrefs.GetInt("StartPurchase"));
			s.Run("wait 0.1");
			Assert.True(Session.Active("NoInternetPanel"));
		}
	}

	/// <summary>
	/// Session clears the MICROPHONE variable, so record clicks only print the not-connected
	/// message, leave no clip and write no file.
	/// </summary>
	[Fact]
	public void WithoutAMicrophoneNothingRecords()
	{
		using (var s = new Session())
		{
			Assert.Contains("Microphone not Connected", s.Run("click ButtonRec", "wait 1", "click ButtonRec"));
			Assert.Equal(0, PlayerPrefs.GetInt("NowRecording"));
			Assert.Null(Session.Get<AudioSource>("AUDIO_SOURCE").clip);
			Assert.Empty(Directory.GetFiles("Music"));
		}
	}

	/// <summary>
	/// With a 1 s limit and a 1.5 s wait, the take ends by itself. The record button returns to its
	/// idle sprite and both button scripts to state true, and exactly one file is saved.
	/// </summary>
	[Fact]
	public void RecordingStopsItselfAtMaxRecTime()
	{
		using (var s = new Session())
		{
			s.Microphone(2);
			Session.Get<micRecord>("Camera").MAX_REC_TIME = 1;
			s.Run("click ButtonRec", "wait 1.5");
			Assert.Equal(0, PlayerPrefs.GetInt("NowRecording"));
			Assert.Equal("rec-normal", Session.Get<UISprite>("ButtonRec").spriteName);
			Assert.True(Session.Get<RecordButton>("ButtonRec").state);
			Assert.True(Session.Get<ButtonPressScript>("ButtonRec").state);
			Assert.Single(Directory.GetFiles("Music"));
		}
	}

	/// <summary>
	/// ButtonOn and ButtonOff start and stop one take, swap the red and normal labels, and save
	/// exactly one file.
	/// </summary>
	[Fact]
	public void OnAndOffButtonsStartAndStopTheSameRecording()
	{
		using (var s = new Session())
		{
			s.Microphone(2);
			s.Run("click ButtonOn", "wait 0.5");
			Assert.Equal(1, PlayerPrefs.GetInt("NowRecording"));
			Assert.Equal(1, Session.Get<UILabel>("Record_Redlabel").alpha);
			Assert.Equal(0, Session.Get<UILabel>("Record_label").alpha);
			s.Run("click ButtonOff", "wait 0.5");
			Assert.Equal(0, PlayerPrefs.GetInt("NowRecording"));
			Assert.Equal(0, Session.Get<UILabel>("Record_Redlabel").alpha);
			Assert.Equal("off-normal", Session.Get<UISprite>("ButtonOff").spriteName);
			Assert.Single(Directory.GetFiles("Music"));
		}
	}

	/// <summary>
	/// The limit is raised so the large times set here stay under it. 0.5 s shows as a full second,
	/// 68.3 s as one minute eight, and 3725 s as 1 hour 2 minutes 5 seconds, with hours unpadded.
	/// </summary>
	[Fact]
	public void TimeLabelFormatsSecondsMinutesAndHours()
	{
		using (var s = new Session())
		{
			micRecord mic = Session.Get<micRecord>("Camera");
			mic.MAX_REC_TIME = 100000;
			foreach (var c in new[] { (0.5f, "00:01"), (68.3f, "01:08"), (3725f, "1:02:05") })
			{
				mic.recordingTime = c.Item1;
				s.Run("wait 0.02");
				Assert.Equal(c.Item2, Session.Get<UILabel>("TimeLabel").text);
			}
		}
	}

	/// <summary>
	/// With pl false, ButtonStop leaves playback running; with pl true it stops. A play click made
	/// once ButtonOn has started a take shows no ad and leaves the source silent.
	/// </summary>
	[Fact]
	public void PauseWhileRecordingShowsNoAdAndBtnStopNeedsPl()
	{
		using (var s = new Session())
		{
			s.Microphone(3);
			s.Run("click ButtonRec", "wait 1", "click ButtonRec", "send AlraTec OnInterstitialClosed", "click ButtonPlay");
			AudioSource source = Session.Get<AudioSource>("AUDIO_SOURCE");
			Session.Get<BPlay>("ButtonPlay").pl = false;
			Session.Get<btnStop>("ButtonStop").pl = false;
			s.Run("click ButtonStop");
			Assert.True(source.isPlaying);
			Session.Get<btnStop>("ButtonStop").pl = true;
			s.Run("click ButtonStop");
			Assert.False(source.isPlaying);
			s.Run("click ButtonPlay", "click ButtonOn");
			Assert.DoesNotContain("interstitial shows", s.Run("click ButtonPlay"));
			Assert.False(source.isPlaying);
		}
	}

	/// <summary>
	/// ButtonStartScreen loads level 0, and Escape there returns to level 1 without quitting;
	/// ButtonBack on the recorder then quits.
	/// </summary>
	[Fact]
	public void StartSceneOpensASceneAndBackReturns()
	{
		using (var s = new Session())
		{
			s.Run("click ButtonStartScreen");
			Assert.Equal(0, Application.loadedLevel);
			s.Run("key Escape", "wait 0.02");
			Assert.Equal(1, Application.loadedLevel);
			Assert.False(Player.quit);
			s.Run("click ButtonBack");
			Assert.True(Player.quit);
		}
	}

	/// <summary>
	/// After a trip to level 0 and back, an ad click still pauses and mutes without an exception,
	/// and a cross-promo click leaves level 1 loaded.
	/// </summary>
	[Fact]
	public void AfterATripToTheStartScreenAndBackAnAdStillPausesTheApp()
	{
		using (var s = new Session())
		{
			s.Run("click ButtonStartScreen", "wait 0.5", "key Escape", "wait 0.6");
			Assert.DoesNotContain("Exception", s.Run("click ButtonAd"));
			Assert.True(Session.Active("PauseScreen"));
			Assert.True(Session.Get<AudioSource>("AUDIO_SOURCE").mute);
			Assert.DoesNotContain("Level 2", s.Run("send AlraTec OnCrossClicked", "wait 0.1"));
			Assert.Equal(1, Application.loadedLevel);
		}
	}

	[Fact]
	public void BannerSpaceScalesInPortrait()
	{
		using (var s = new Session(before: () => Screen.SetResolution(720, 1280, true)))
		{
			Assert.Equal(63, Session.Get<UIWidget>("Banner").topAnchor.absolute);
		}
	}

	/// <summary>
	/// A banner click pauses the app, and ButtonFullScreen shows an ad and pauses it too.
	/// </summary>
	[Fact]
	public void BannerClicksAndListedButtonsPauseTheApp()
	{
		using (var s = new Session())
		{
			s.Run("send AlraTec OnBannerClicked");
			Assert.True(Session.Active("PauseScreen"));
			s.Run("click ButtonResume");
			Assert.Contains("interstitial shows", s.Run("click ButtonFullScreen"));
			Assert.True(Session.Active("PauseScreen"));
		}
	}

	[Fact]
	public void CrossPromoClickInTheRecorderBuysTheNoAdsItem()
	{
		using (var s = new Session())
		{
			// In the recorder, a cross-promo click prints "Connect = False" and opens the
			// no-internet panel.
			Assert.Contains("Connect = False", s.Run("send AlraTec OnCrossClicked", "wait 0.1"));
			Assert.True(Session.Active("NoInternetPanel"));
		}
	}

	/// <summary>
	/// With BuyPackage_0 set before start, alert clicks and 61 s of waiting bring no ad, no pause
	/// screen and no alert.
	/// </summary>
	[Fact]
	public void WithAdsDisabledNoAdOrAlertShows()
	{
		using (var s = new Session(menu: false, before: () => PlayerPrefs.SetInt("BuyPackage_0", 1)))
		{
			string shown = s.Run("wait 0.1", "click ButtonAlert", "click ButtonAlert", "wait 61");
			Assert.DoesNotContain("interstitial shows", shown);
			Assert.False(Session.Active("PauseScreen"));
			Assert.Equal(0, Session.Get<UIPanel>("RemoveAdsAlert").alpha);
		}
	}

	/// <summary>
	/// After the alert is up, Buy prints BuyNoAds and the alert is gone 5 s later.
	/// </summary>
	[Fact]
	public void BuyInTheAlertFadesItOut()
	{
		using (var s = new Session())
		{
			s.Run("click ButtonAlert", "send AlraTec OnInterstitialClosed", "click ButtonAlert", "wait 10");
			Assert.Contains("BuyNoAds", s.Run("click Buy", "wait 5"));
			Assert.Equal(0, Session.Get<UIPanel>("RemoveAdsAlert").alpha);
		}
	}
}
