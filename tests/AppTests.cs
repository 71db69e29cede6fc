/*
 * Drives the app end to end through Session: each test starts the host in a folder of its own,
 * feeds it commands such as clicks, keys, waits, drags and sent messages, and then checks scene
 * objects, player prefs, files and printed output. The default Session waits out the start
 * countdown, so most tests begin with level 1 loaded; the first test passes menu: false to watch
 * that countdown. Printed "interstitial shows" marks an ad being shown, and many tests send
 * OnInterstitialClosed before going on. Record is the shared way to make a take.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>One short test for each thing the app does, through the host's scenes and commands.</summary>
public class AppTests
{
	/// <summary>
	/// Makes a take of the given length with two clicks on ButtonRec and returns what those
	/// commands printed; later tests use it to get a clip onto AUDIO_SOURCE and a file into Music.
	/// </summary>
	static string Record(Session s, float seconds)
	{
		// The microphone file is one second longer than the take, so it still has samples when the
		// second click comes; for seconds = 2 the file is 3 s long.
		s.Microphone(seconds + 1);
		return s.Run("click ButtonRec", "wait " + seconds, "click ButtonRec");
	}

	/// <summary>
	/// With menu: false the countdown is not waited out, so the label still reads 10 after 1.1 s;
	/// after 10.1 s in all, an ad has shown and level 1 is loaded.
	/// </summary>
	[Fact]
	public void StartScreenCountsDownThenOpensTheRecorder()
	{
		using (var s = new Session(menu: false))
		{
			s.Run("wait 1.1");
			Assert.Equal("Application will be launched in 10", Session.Get<UnityEngine.UI.Text>("Text").text);
			Assert.False(Session.Active("Loading"));
			string shown = s.Run("wait 9");
			Assert.Contains("interstitial shows", shown);
			Assert.Equal(1, Application.loadedLevel);
		}
	}

	/// <summary>
	/// Makes a 2 s take from a 3 s microphone file. While it runs, the test checks the recording
	/// flag, the time label, the hidden main label, the turned reel and a non-flat waveform.
	/// </summary>
	[Fact]
	public void MicrophoneRecordingIsTrimmedSavedAndPutOnTheAudioSource()
	{
		using (var s = new Session())
		{
			s.Microphone(3);
			s.Run("click ButtonRec", "wait 2");
			Assert.Equal(1, PlayerPrefs.GetInt("NowRecording"));
			Assert.Equal("00:02", Session.Get<UILabel>("TimeLabel").text);
			Assert.Equal(0, Session.Get<UILabel>("MainRecordLabel").alpha);
			Assert.NotEqual(0, Session.Get<Transform>("ReelLeft").localRotation.eulerAngles.z);
			// Vertex 10 of the wave line has a non-zero height only if samples from the microphone
			// reached the drawing.
			Assert.NotEqual(0, Session.Get<LineRenderer>("WaveRenderer").GetPosition(10).y);
			string shown = s.Run("click ButtonRec");
			Assert.Contains("interstitial shows", shown);
			// The clip is compared to 2.02 s to two decimal places, not to the 2 s wait.
			Assert.Equal(2.02f, Session.Get<AudioSource>("AUDIO_SOURCE").clip.length, 2);
			Assert.True(Session.Get<RecordButton>("ButtonRec").state);
			Assert.Equal(0, PlayerPrefs.GetInt("NowRecording"));
			// Raising the limit and starting a second take checks that a restart right after a
			// stop prints no exception.
			Session.Get<micRecord>("Camera").MAX_REC_TIME = 10;
			Assert.DoesNotContain("Exception", s.Run("click ButtonRec", "wait 0.5"));
		}
	}

	/// <summary>
	/// Makes a 1 s take and checks the file's name pattern, its WAV header and its samples, then
	/// the saved-file alert and its fade-out after OK.
	/// </summary>
	[Fact]
	public void RecordingLandsInMusicAsAWavFile()
	{
		using (var s = new Session())
		{
			// Session made Music empty, so this non-recursive delete succeeds and the test checks
			// that saving creates the folder again.
			Directory.Delete("Music");
			Record(s, 1);
			s.Run("wait 1");
			string[] files = Directory.GetFiles("Music", "rec_*.wav");
			Assert.Single(files);
			Assert.Matches(@"rec_\d\d-\d\d-\d\d_\d\d-\d\d-\d\d\.wav$", files[0]);
			byte[] wav = File.ReadAllBytes(files[0]);
			// Header offsets: 4 holds the RIFF size (file length minus 8), 22 the channel count,
			// 24 the sample rate, 34 the bits per sample and 40 the data size (file length minus
			// the 44-byte header).
			Assert.Equal(wav.Length - 8, BitConverter.ToInt32(wav, 4));
			Assert.Equal(1, BitConverter.ToInt16(wav, 22));
			Assert.Equal(44100, BitConverter.ToInt32(wav, 24));
			Assert.Equal(16, BitConverter.ToInt16(wav, 34));
			Assert.Equal(wav.Length - 44, BitConverter.ToInt32(wav, 40));
			// A 1 s take at 44100 Hz would give 44100 samples; the accepted range of 44900 to
			// 45000 is about 1.02 s, like the 2.02 s in the take test.
			Assert.InRange((wav.Length - 44) / 2, 44900, 45000);
			// Every 97th sample is checked against the formula that wrote the microphone file.
			// This keeps the loop short and shows the saved take starts at microphone sample 0. A
			// drift of one step is allowed.
			for (int i = 0; i < (wav.Length - 44) / 2; i += 97) Assert.InRange(BitConverter.ToInt16(wav, 44 + 2 * i) - Session.Sample(i), -1, 1);
			Assert.Equal(Path.GetFileName(files[0]), Session.Get<UILabel>("AlertLabel").text);
			Assert.Equal(1, Session.Get<UIWidget>("Alert").alpha, 3);
			s.Run("click ButtonAlertOk", "wait 1.1");
			Assert.Equal(0, Session.Get<UIWidget>("Alert").alpha, 3);
		}
	}

	/// <summary>
	/// Play stays disabled until a take exists. The ad from the stop click is closed before play. A
	/// second click pauses with an ad. Return presses then leave it stopped with the normal sprite,
	/// and S rewinds to 0 and clears pl.
	/// </summary>
	[Fact]
	public void PlaybackPlaysPausesWithAnAdAndStops()
	{
		using (var s = new Session())
		{
			Assert.False(Session.Get<BoxCollider>("ButtonPlay").enabled);
			Record(s, 1);
			AudioSource source = Session.Get<AudioSource>("AUDIO_SOURCE");
			s.Run("send AlraTec OnInterstitialClosed", "click ButtonPlay", "wait 0.5");
			Assert.True(source.isPlaying);
			Assert.Equal("play-pressed", Session.Get<UISprite>("ButtonPlay").spriteName);
			Assert.Contains("interstitial shows", s.Run("click ButtonPlay"));
			Assert.False(source.isPlaying);
			s.Run("key Return", "wait 1");
			Assert.False(source.isPlaying);
			Assert.Equal("play-normal", Session.Get<UISprite>("ButtonPlay").spriteName);
			s.Run("key Return", "wait 0.2");
			Assert.Contains("interstitial shows", s.Run("key S"));
			Assert.Equal(0, source.time);
			Assert.False(Session.Get<BPlay>("ButtonPlay").pl);
		}
	}

	/// <summary>
	/// A drag of -100 leaves volume 0.5 with the knob at 0 degrees; a further -300 drag pins the
	/// value at 0 and the knob at 135 degrees.
	/// </summary>
	[Fact]
	public void VolumeKnobTurnsAndSetsTheVolume()
	{
		using (var s = new Session())
		{
			s.Run("drag Knob -100 0");
			Assert.Equal(0.5f, Session.Get<AudioSource>("AUDIO_SOURCE").volume, 3);
			Assert.Equal(0f, Session.Get<Transform>("Knob").localRotation.eulerAngles.z, 3);
			s.Run("drag Knob -300 0");
			Assert.Equal(0f, Session.Get<UIFader>("Knob").value);
			Assert.Equal(135f, Session.Get<Transform>("Knob").localRotation.eulerAngles.z, 3);
		}
	}

	/// <summary>
	/// Captures the app's output while playback runs: 0.2 s recorded, 0.4 s paused, 0.18 s
	/// recorded, with duration set to 0.3 s. Until Stop, hasRec stays 0 and rec is 0.
	/// </summary>
	[Fact]
	public void AppOutputIsRecordedButNotWhilePaused()
	{
		using (var s = new Session())
		{
			Record(s, 2);
			AudioSource source = Session.Get<AudioSource>("AUDIO_SOURCE");
			Session.Get<AudioListenerRecorder>("Main Camera").duration = 0.3f;
			PlayerPrefs.SetInt("rec", 1);
			s.Run("send AlraTec OnInterstitialClosed", "click ButtonPlay", "click ButtonOutRec", "wait 0.2", "click ButtonOutPause", "wait 0.4", "click ButtonOutResume", "wait 0.18");
			Assert.Equal(0, PlayerPrefs.GetInt("hasRec"));
			Assert.Equal(0, PlayerPrefs.GetInt("rec"));
			s.Run("click ButtonOutStop");
			Assert.Equal("recorded", source.clip.name);
			Assert.Equal(1, PlayerPrefs.GetInt("hasRec"));
			// 882 samples are 0.02 s at 44100 Hz, so 21 blocks are 0.42 s. That is far less than
			// the 0.78 s between start and stop, so the paused stretch was left out.
			Assert.Equal(21 * 882, source.clip.samples);
			float[] data = new float[4];
			source.clip.GetData(data, 0);
			// A non-zero first value shows played audio reached the capture. data[1] is asserted
			// equal to it.
			Assert.NotEqual(0f, data[0]);
			Assert.Equal(data[0], data[1]);
		}
	}

	/// <summary>
	/// Eight takes plus the Old folder give ten rows, Old at index 1. Mouse x 1020 hits the list
	/// and x 1190 the scrollbar. Handle drags beyond the track pin the slider at 1 or 0. Clicking
	/// the same spot first opens Old (two rows) and then loads first.wav onto the source.
	/// </summary>
	[Fact]
	public void FileBrowserListsOpensFoldersLoadsFilesAndScrolls()
	{
		using (var s = new Session(before: () =>
		{
			Directory.CreateDirectory("Music/Old");
			for (int i = 0; i < 8; i++) Session.Wav("Music/take" + i + ".wav", 0.5f);
			Session.Wav("Music/Old/first.wav", 0.5f);
		}))
		{
			Transform anchor = Session.Get<Transform>("LAFS_slider_Anchor");
			Assert.Equal(10, anchor.childCount);
			Assert.Equal("Old", anchor.GetChild(1).FindChild("LAFS_element_Label").GetComponent<UILabel>().text);
			float top = anchor.localPosition.y;
			s.Run("mouse 1020 300 down", "mouse 1020 400 move", "mouse 1020 400 up");
			Assert.True(anchor.localPosition.y > top);
			s.Run("mouse 1190 440 down", "mouse 1190 370 move", "mouse 1190 300 move", "mouse 1190 300 up");
			Assert.Equal(1f, Session.Get<LAFS_SliderSystem>("LAFS_Panel").V_slider_pos_sv.y);
			s.Run("mouse 1190 350 down", "mouse 1190 500 move", "mouse 1190 600 move", "mouse 1190 600 up");
			Assert.Equal(0f, Session.Get<LAFS_SliderSystem>("LAFS_Panel").V_slider_pos_sv.y);
			s.Run("mouse 1020 480 down", "mouse 1020 480 up", "wait 0.1");
			Assert.Equal(2, anchor.childCount);
			Assert.Equal("first.wav", anchor.GetChild(1).FindChild("LAFS_element_Label").GetComponent<UILabel>().text);
			s.Run("mouse 1020 480 down", "mouse 1020 480 up", "wait 0.1");
			Assert.Equal("first.wav", Session.Get<AudioSource>("AUDIO_SOURCE").clip.name);
			Assert.Equal(0.5f, Session.Get<AudioSource>("AUDIO_SOURCE").clip.length, 3);
			s.Run("click ButtonPlay", "wait 0.2");
			Assert.True(Session.Get<AudioSource>("AUDIO_SOURCE").isPlaying);
		}
	}

	/// <summary>
	/// OnPress is sent straight to ButtonStop to check its pressed tint and sprite. After a take,
	/// clicking RecLed sets AllClipRecording and enables ButtonPressScript in place of
	/// RecordButton.
	/// </summary>
	[Fact]
	public void ButtonsChangeTheirLooks()
	{
		using (var s = new Session())
		{
			s.Run("click ButtonFx");
			Assert.Equal("fx_lump-red", Session.Get<UISprite>("FxLamp").spriteName);
			Assert.Equal("fx-pressed", Session.Get<UISprite>("ButtonFx").spriteName);
			s.Run("click ButtonMode");
			Assert.Equal("mode-on", Session.Get<UISprite>("ButtonMode").spriteName);
			Player.FindAny("ButtonStop").SendMessage("OnPress", true);
			Assert.Equal(0.5f, Session.Get<UISprite>("ButtonStop").color.r);
			Assert.Equal("stop-pressed", Session.Get<UISprite>("ButtonStop").spriteName);
			s.Run("key Backspace");
			Assert.False(Session.Active("Manual"));
			Record(s, 0.5f);
			s.Run("click RecLed");
			Assert.True(GlobalVarOnRecLed.AllClipRecording);
			Assert.True(Session.Get<ButtonPressScript>("RecLed").enabled);
			Assert.False(Session.Get<RecordButton>("RecLed").enabled);
		}
	}

	/// <summary>
	/// Escape on the recorder scene prints the quit action and sets Player.quit.
	/// </summary>
	[Fact]
	public void EscapeInTheMenuQuits()
	{
		using (var s = new Session())
		{
			Assert.Contains("Action Quit", s.Run("key Escape"));
			Assert.True(Player.quit);
		}
	}

	/// <summary>
	/// At the default resolution the banner's top anchor keeps 112 units free; the portrait rule
	/// test expects 63 at 720 by 1280.
	/// </summary>
	[Fact]
	public void BannerSpaceIsKeptAndLocalizationLoads()
	{
		using (var s = new Session())
		{
			Assert.Equal(112, Session.Get<UIWidget>("Banner").topAnchor.absolute);
			Assert.DoesNotContain("Localization file not found", s.Output);
		}
	}

	/// <summary>
	/// No pause screen after 59 s, but one with an ad and FSPaused = 1 by 60.5 s. After close and
	/// resume, another 60.5 s brings it back, so the timer starts again on resume.
	/// </summary>
	[Fact]
	public void TimedAdPausesTheAppUntilThePauseScreenIsClosed()
	{
		using (var s = new Session())
		{
			s.Run("wait 59");
			Assert.False(Session.Active("PauseScreen"));
			Assert.Contains("interstitial shows", s.Run("wait 1.5"));
			Assert.True(Session.Active("PauseScreen"));
			Assert.Equal(1, PlayerPrefs.GetInt("FSPaused"));
			s.Run("send AlraTec OnInterstitialClosed", "click ButtonResume");
			Assert.False(Session.Active("PauseScreen"));
			Assert.Equal(0, PlayerPrefs.GetInt("FSPaused"));
			Assert.Contains("interstitial shows", s.Run("wait 60.5"));
			Assert.True(Session.Active("PauseScreen"));
		}
	}

	/// <summary>
	/// Another source muted beforehand stays muted after the ad closes, so only sources that were
	/// audible are unmuted. Keys G and H mute and unmute the main source.
	/// </summary>
	[Fact]
	public void AdMutesOnlyTheSourcesThatPlayedAloud()
	{
		using (var s = new Session())
		{
			AudioSource source = Session.Get<AudioSource>("AUDIO_SOURCE");
			AudioSource other = Player.FindAny("Camera").AddComponent<AudioSource>();
			other.mute = true;
			s.Run("click ButtonAd");
			Assert.True(source.mute);
			s.Run("send AlraTec OnInterstitialClosed");
			Assert.False(source.mute);
			Assert.True(other.mute);
			s.Run("key G");
			Assert.True(source.mute);
			s.Run("key H");
			Assert.False(source.mute);
		}
	}

	/// <summary>
	/// With no connection, the no-internet panel shows on opening the shop and on a buy. Then
	/// purchase callbacks are called directly: a declined payment shows an ad, and a processed
	/// purchase stores BuyPackage_0 = 1, hides the lock and disables ads.
	/// </summary>
	[Fact]
	public void ShopNeedsAConnectionAndUnlocksOnAPurchase()
	{
		using (var s = new Session())
		{
			string shown = s.Run("click ButtonShop", "wait 0.2");
			Assert.Contains("[analytics] shop_open", shown);
			Assert.True(Session.Active("NoInternetPanel"));
			Assert.Contains("interstitial shows", s.Run("click ButtonCloseNoInternet"));
			s.Run("click BuyNoAds", "wait 0.2");
			Assert.True(Session.Active("NoInternetPanel"));
			Assert.Contains("RestoreIn", s.Run("click ButtonRestore"));
			Assert.Contains("[analytics] shop_close", s.Run("click ButtonCloseShop"));
			Shop shop = Session.Get<Shop>("Shop");
			Product noAds = Shop.m_Controller.products.all[0];
			Assert.Contains("interstitial shows", s.Do(() => shop.OnPurchaseFailed(noAds, PurchaseFailureReason.PaymentDeclined)));
			Assert.Equal(PurchaseProcessingResult.Complete, shop.ProcessPurchase(new PurchaseEventArgs(noAds)));
			Assert.Equal(1, PlayerPrefs.GetInt("BuyPackage_0"));
			Assert.False(Session.Active("LockedNoAds"));
			Assert.True(AlraTec.Ad.Banner.IsAdDisabled());
		}
	}

	/// <summary>
	/// The first alert click only shows an ad. After the ad closes, the next click brings the alert
	/// in 10 s with a listed description. After GetPro, one round shows no ad; the next click shows
	/// one and hides the alert within 5 s.
	/// </summary>
	[Fact]
	public void RemoveAdsAlertShowsAfterTheFirstAdAndCloses()
	{
		using (var s = new Session())
		{
			Assert.Contains("interstitial shows", s.Run("click ButtonAlert"));
			Assert.Equal(0, Session.Get<UIPanel>("RemoveAdsAlert").alpha);
			s.Run("send AlraTec OnInterstitialClosed", "click ButtonAlert", "wait 10");
			Assert.Equal(1, Session.Get<UIPanel>("RemoveAdsAlert").alpha, 3);
			Assert.Contains(Session.Get<UILabel>("Description").text, Session.Get<TimeForShowAlert>("RemoveAdsAlert").ArrayDescription);
			Assert.Contains("Open URL: https://example.org/recorder-pro", s.Run("click GetPro"));
			Assert.DoesNotContain("interstitial shows", s.Run("wait 5", "click ButtonAlert", "wait 10"));
			Assert.Contains("interstitial shows", s.Run("click ButtonAlert", "wait 5"));
			Assert.Equal(0, Session.Get<UIPanel>("RemoveAdsAlert").alpha, 3);
		}
	}

	/// <summary>
	/// Both ad buttons show an ad, but once a take is running, ButtonAd shows none.
	/// </summary>
	[Fact]
	public void InterstitialButtonsShowAnAdButNotWhileRecording()
	{
		using (var s = new Session())
		{
			Assert.Contains("interstitial shows", s.Run("click ButtonAd"));
			Assert.Contains("interstitial shows", s.Run("click ButtonAdHP"));
			s.Microphone(2);
			s.Run("click ButtonRec");
			Assert.DoesNotContain("interstitial shows", s.Run("click ButtonAd"));
		}
	}

	/// <summary>
	/// Alt with O, S and Equals and a bare Space raise their events, and a bare O raises nothing.
	/// Once Enabled is false, Space no longer raises SpacePressed.
	/// </summary>
	[Fact]
	public void KeyboardShortcutsRaiseTheirEvents()
	{
		using (var s = new Session())
		{
			string raised = "";
			KeyboardManager.OpenPressed += () => raised += "open ";
			KeyboardManager.SavePressed += () => raised += "save ";
			KeyboardManager.ZoomInPressed += () => raised += "zoom-in ";
			KeyboardManager.SpacePressed += () => raised += "space ";
			s.Run("key LeftAlt O", "key LeftAlt S", "key LeftAlt Equals", "key Space", "key O");
			Assert.Equal("open save zoom-in space ", raised);
			Session.Get<KeyboardManager>("KeyboardManager").Enabled = false;
			s.Run("key Space");
			Assert.Equal("open save zoom-in space ", raised);
		}
	}

	/// <summary>
	/// Start-up sets run-in-background and never-sleep and leaves G1 through G18 active.
	/// </summary>
	[Fact]
	public void StartUpKeepsTheAppAwakeAndShowsItsParts()
	{
		using (var s = new Session())
		{
			Assert.True(Application.runInBackground);
			Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
			for (int i = 1; i <= 18; i++) Assert.True(Session.Active("G" + i));
		}
	}
}
