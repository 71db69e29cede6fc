/*
 * Register hands Player one builder per scene name, and each builder makes its objects through
 * Obj, which parents and places them, then adds components and fills their fields. Panels and
 * templates such as ShopPanel, NoInternetPanel, PauseScreen and LAFS_Element are switched off only
 * after their children and buttons exist. Until a script shows them again, GameObject.Find, and
 * with it the host's click, drag and send, cannot reach them. Objects that scripts find by name,
 * such as Camera and AUDIO_SOURCE, sit at the root and stay active.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the app's two scenes in code, as their scene files would: the objects that the scripts
/// look up by name or child index, the inspector's field values, placeholder art, and the UIButton
/// onClick calls that only the inspector makes.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// These names are what scene loading is given, such as the StartScreen entry in
		// BackButton's sceneNames in Menu.
		Player.AddScene("StartScreen", StartScreen);
		Player.AddScene("Menu", Menu);
	}

	/// <summary>
	/// The parent is set before localPosition, so x and y count from the parent. A null parent
	/// leaves the object at the root.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// A placeholder sprite that carries only a name, enough for scripts that swap sprites by
	/// reference.
	/// </summary>
	static Sprite Art(string name) { return new Sprite { name = name }; }

	/// <summary>
	/// Callers pass the pressed art as active and the normal art as diactive.
	/// </summary>
	static ButtonPressScript Looks(GameObject go, string active, string diactive)
	{
		ButtonPressScript look = go.AddComponent<ButtonPressScript>();
		look.ActiveSprite = Art(active);
		look.DiactiveSprite = Art(diactive);
		return look;
	}

	/// <summary>
	/// Width and height are 100 each when the caller gives none.
	/// </summary>
	static UISprite Sprite(GameObject go, string sprite, int width = 100, int height = 100)
	{
		var s = go.AddComponent<UISprite>();
		s.spriteName = sprite;
		s.width = width;
		s.height = height;
		return s;
	}

	/// <summary>
	/// An alpha of 0 makes a label that starts hidden.
	/// </summary>
	static GameObject Label(string name, GameObject parent, float x, float y, string text, float alpha = 1f)
	{
		GameObject go = Obj(name, parent, x, y);
		UILabel label = go.AddComponent<UILabel>();
		label.text = text;
		label.alpha = alpha;
		return go;
	}

	/// <summary>
	/// The sprite takes the button's own name, and the BoxCollider lets it take presses. Each
	/// callback goes into onClick through EventDelegate.Add, which skips one that is already in the
	/// list, and a click runs them in the given order.
	/// </summary>
	static GameObject Button(string name, GameObject parent, float x, float y, params EventDelegate.Callback[] onClick)
	{
		GameObject go = Obj(name, parent, x, y);
		Sprite(go, name);
		go.AddComponent<BoxCollider>();
		UIButton button = go.AddComponent<UIButton>();
		foreach (EventDelegate.Callback call in onClick) EventDelegate.Add(button.onClick, call);
		return go;
	}

	static void StartScreen()
	{
		GameObject screen = Obj("StartScreen", null);
		// FindChild on the next line works only because this loop has already made Text.
		foreach (string part in new[] { "Background", "Logo", "Title", "Text", "Version", "Copyright", "Loading" }) Obj(part, screen);
		screen.AddComponent<StartScreen>().textWait = screen.transform.FindChild("Text").gameObject.AddComponent<UnityEngine.UI.Text>();
		// This BackButton gets no buttons or scene names, unlike the one built in Menu.
		Obj("BackButton", null).AddComponent<BackButton>();
	}

	static void Menu()
	{
		GameObject root = Obj("UI Root", null);
		// A height of 720 matches the 1280 by 720 full-screen sprites below.
		root.AddComponent<UIRoot>().manualHeight = 720;
		GameObject cam = Obj("Main Camera", root);
		cam.AddComponent<Camera>();
		cam.AddComponent<LAFS_slider_mouse>();
		GameObject panel = Obj("Panel", cam);
		panel.AddComponent<UIPanel>();

		// AUDIO_SOURCE stays at the root and active, because LAFS_MainScr finds it by this name
		// when it loads a tapped file.
		GameObject audio = Obj("AUDIO_SOURCE", null);
		audio.AddComponent<AudioSource>();
		AudioListenerRecorder output = cam.AddComponent<AudioListenerRecorder>();
		output.duration = 10;
		output.Play = audio;

		// The banner sits at y 360, half of manualHeight 720.
		Obj("Banner", panel, 0, 360).AddComponent<UIWidget>().gameObject.AddComponent<Banner>();
		Obj("BuidSettings", panel).AddComponent<BuidSettings>().banner = true;

		// The tape deck: the wave, the reels, the timer and the labels.
		GameObject recorder = Obj("Camera", null);
		GameObject mainLabel = Label("MainRecordLabel", panel, -200, 120, "Press REC to record");
		GameObject wave = Obj("WaveRenderer", panel, -600, 120);
		UIWidget waveWidget = wave.AddComponent<UIWidget>();
		waveWidget.width = 800;
		waveWidget.height = 160;
		wave.AddComponent<LineRenderer>();
		wave.AddComponent<WaveRenderer>();
		time timer = Label("TimeLabel", panel, -200, 220, "00:00").AddComponent<time>();
		// recorder is the root object named Camera that later gets micRecord and SavWave.
		// RecordButton and LAFS_MainScr reach those components by finding that name, while the
		// timer is handed the object directly.
		timer.camera = recorder;
		timer.lab = timer.gameObject;
		// One pass per reel: true builds ReelLeft at x -450 turning clockwise, and false builds
		// ReelRight at x 50 turning the other way, both at speed 3.
		foreach (bool clockwise in new[] { true, false })
		{
			GameObject reel = Obj(clockwise ? "ReelLeft" : "ReelRight", panel, clockwise ? -450 : 50, -20);
			Sprite(reel, "reel", 160, 160);
			CircleRotation rotation = reel.AddComponent<CircleRotation>();
			rotation.RotationSpeed = 3;
			rotation.Clockwise = clockwise;
		}
		// Record_Redlabel and Record_label share the spot (-200, 300). The red one and READY start
		// at alpha 0, so only the plain REC shows at first.
		Label("Record_Redlabel", panel, -200, 300, "REC", 0);
		Label("Record_label", panel, -200, 300, "REC");
		Label("Record_StartLabel", panel, -200, 260, "READY", 0);

		// The deck's buttons.
		GameObject rec = Obj("ButtonRec", panel, -500, -250);
		// The starting sprite rec-normal is the same name as the diactive art given to Looks.
		Sprite(rec, "rec-normal");
		rec.AddComponent<BoxCollider>();
		Looks(rec, "rec-pressed", "rec-normal");
		rec.AddComponent<RecordButton>();

		GameObject led = Obj("RecLed", panel, -580, -250);
		Sprite(led, "led-off", 40, 40);
		led.AddComponent<BoxCollider>();
		led.AddComponent<GlobalVarOnRecLed>();
		ButtonPressScript ledLook = Looks(led, "led-on", "led-off");
		ledLook.LongPress = true;
		ledLook.enabled = false;
		// The LED gets its own RecordButton, so a press on it starts or stops the recording as
		// ButtonRec does. Each RecordButton keeps its own state field.
		led.AddComponent<RecordButton>();

		GameObject play = Obj("ButtonPlay", panel, -380, -250);
		Sprite(play, "play-normal");
		play.AddComponent<BoxCollider>();
		BPlay bplay = play.AddComponent<BPlay>();
		bplay.act = Art("play-pressed");
		bplay.deact = Art("play-normal");

		GameObject stop = Obj("ButtonStop", panel, -260, -250);
		Sprite(stop, "stop-normal");
		stop.AddComponent<BoxCollider>();
		stop.AddComponent<StopButon>();
		btnStop stopper = stop.AddComponent<btnStop>();
		stopper.Bpl = play;
		stopper.pl = true;
		Looks(stop, "stop-pressed", "stop-normal");
		ColorButtonOnPress stopColour = stop.AddComponent<ColorButtonOnPress>();
		stopColour.Default = Color.white;
		// Pressed is half grey with alpha 1, while Default stays white.
		stopColour.Pressed = new Color(0.5f, 0.5f, 0.5f);

		GameObject knob = Obj("Knob", panel, -140, -250);
		Sprite(knob, "knob");
		knob.AddComponent<BoxCollider>();
		UIFader fader = knob.AddComponent<UIFader>();
		// With angleAt0 135 and angleAt1 -135, the knob sweeps 270 degrees, 135 minus -135. Value
		// 1 is the -135 end.
		fader.value = 1;
		fader.angleAt0 = 135;
		fader.angleAt1 = -135;
		knob.AddComponent<volumeOutput>();

		GameObject fx = Obj("ButtonFx", panel, -20, -250);
		Sprite(fx, "fx-normal");
		GameObject lamp = Obj("FxLamp", panel, -20, -190);
		Sprite(lamp, "fx_lamp-white@2x", 30, 30);
		ledOn fxLed = fx.AddComponent<ledOn>();
		fxLed.led = lamp;
		fxLed.btn = fx;

		// true builds ButtonOn at x -500 and false builds ButtonOff at x -380, both at y -320.
		// Press takes the pressed art and OnPress the normal art.
		foreach (bool on in new[] { true, false })
		{
			GameObject act = Obj(on ? "ButtonOn" : "ButtonOff", panel, on ? -500 : -380, -320);
			Sprite(act, on ? "on-normal" : "off-normal");
			btnAct action = act.AddComponent<btnAct>();
			action.on = on;
			action.Press = Art(on ? "on-pressed" : "off-pressed");
			action.OnPress = Art(on ? "on-normal" : "off-normal");
		}
		GameObject mode = Obj("ButtonMode", panel, -260, -320);
		Sprite(mode, "mode-off");
		rec modeLook = mode.AddComponent<rec>();
		modeLook.state = true;
		modeLook.ActiveSprite = Art("mode-on");
		modeLook.DiactiveSprite = Art("mode-off");

		GameObject manualPage = Obj("Manual", panel);
		Sprite(manualPage, "manual", 1280, 720);
		manual manualClose = manualPage.AddComponent<manual>();
		// btnm is the manual page's own object.
		manualClose.btnm = manualPage;
		manualClose.sel = true;

		// The recording and its saved-file alert.
		micRecord mic = recorder.AddComponent<micRecord>();
		SavWave saver = recorder.AddComponent<SavWave>();
		GameObject alert = Obj("Alert", panel, 0, 0);
		// The alert starts at alpha 0, and TweenAlpha on the same object changes that alpha when a
		// script plays it.
		alert.AddComponent<UIWidget>().alpha = 0;
		alert.AddComponent<TweenAlpha>();
		GameObject alertBox = Obj("AlertBox", alert);
		Obj("AlertIcon", alertBox);
		Label("AlertLabel", alertBox, 0, 0, "");
		// OK calls saver.OffAlert. saver.Alert is set only after this, which works because the
		// callback runs on a click, not here.
		Button("ButtonAlertOk", alertBox, 0, -60, saver.OffAlert);
		saver.Alert = alert;

		// Ads.
		Obj("ButtonAd", panel, 500, 300).AddComponent<button_showInterstitial>();
		GameObject adHP = Obj("AdHP", panel);
		// showHPreklama must be on AdHP before its showHPrek method can be handed to the button.
		Button("ButtonAdHP", panel, 500, 240, adHP.AddComponent<showHPreklama>().showHPrek);
		GameObject pauseScreen = Obj("PauseScreen", panel);
		Sprite(pauseScreen, "pause-screen", 1280, 720);
		// ButtonResume gets no onClick calls.
		Button("ButtonResume", pauseScreen, 0, 0);
		pauseScreen.SetActive(false);
		FullScreenBannerController fullScreen = Obj("FullScreenBanner", null).AddComponent<FullScreenBannerController>();
		fullScreen.pauseScreen = pauseScreen;
		// The full-screen button has no onClick calls of its own. FullScreenBannerController gets
		// it through buttonsToShowFSBanner.
		fullScreen.buttonsToShowFSBanner = new[] { Button("ButtonFullScreen", panel, 500, 180).GetComponent<UIButton>() };
		Obj("AudioPause", null).AddComponent<pauseScript>();

		// The shop and the remove-ads alert.
		Shop shop = Obj("Shop", null).AddComponent<Shop>();
		GameObject shopPanel = Obj("ShopPanel", panel);
		Sprite(shopPanel, "shop", 600, 400);
		GameObject buyNoAds = Button("BuyNoAds", shopPanel, 0, 60);
		// LockedNoAds sits over BuyNoAds at (0, 60). The shop gets one as lockedItem and the other
		// as the InApp's button.
		GameObject locked = Obj("LockedNoAds", shopPanel, 0, 60);
		Sprite(locked, "lock", 40, 40);
		Button("ButtonRestore", shopPanel, 0, -20, shop.RestorePurchase);
		// A close first runs shop.CloseShop and then hides the panel, in onClick order.
		Button("ButtonCloseShop", shopPanel, 250, 150, shop.CloseShop, () => shopPanel.SetActive(false));
		shopPanel.SetActive(false);
		GameObject noInternet = Obj("NoInternetPanel", panel);
		Sprite(noInternet, "no-internet", 500, 300);
		Button("ButtonCloseNoInternet", noInternet, 0, -100, shop.CloseNoInternet);
		noInternet.SetActive(false);
		// Opening calls ShowShop before the panel is made active.
		Button("ButtonShop", panel, 500, 120, shop.ShowShop, () => shopPanel.SetActive(true));
		shop.shopPanel = shopPanel;
		shop.lockedItem = new[] { locked };
		shop.inapp = new[] { new InApp { but = buyNoAds, id = "com.recorder.noads", discription = "no_ads" } };
		shop.noInternetPanel = noInternet;

		GameObject removeAds = Obj("RemoveAdsAlert", panel);
		removeAds.AddComponent<UIPanel>();
		TimeForShowAlert adsAlert = removeAds.AddComponent<TimeForShowAlert>();
		GameObject window = Obj("AlertWindow", removeAds);
		window.AddComponent<UITexture>();
		Button("CrossExit", window, 250, 150);
		Obj("RemoveAdsIcon", window).AddComponent<UITexture>();
		Label("Description", window, 0, 40, "");
		GameObject choices = Obj("AlertButtons", window, 0, -100);
		Button("GetPro", choices, -120, 0);
		Button("Buy", choices, 120, 0);
		// AlertBackground is an invisible texture with a collider, handed to TimeForShowAlert as
		// BackgroudForExit.
		GameObject background = Obj("AlertBackground", panel);
		background.AddComponent<UITexture>().alpha = 0;
		background.AddComponent<BoxCollider>();
		adsAlert.BackgroudForExit = background;
		adsAlert.PanelShop = shopPanel;
		adsAlert.LinkPaidVersion = "https://example.org/recorder-pro";
		Button("ButtonAlert", panel, 500, 60, adsAlert.ShowAlert);

		// Recording what the app plays.
		Button("ButtonOutRec", panel, 500, 0, output.StartRecording);
		Button("ButtonOutStop", panel, 500, -60, output.StopRecording);
		Button("ButtonOutPause", panel, 500, -120, output.pause);
		Button("ButtonOutResume", panel, 500, -180, output.unpause);

		// The file browser: a list of elements under LAFS_slider_Anchor and a vertical scroll bar.
		GameObject browser = Obj("LAFS", panel, 380, 60);
		browser.AddComponent<LAFS_MainScr>();
		GameObject listPanel = Obj("LAFS_Panel", browser);
		UIPanel clip = listPanel.AddComponent<UIPanel>();
		// The clip region is 300 by 300 at the origin, the same height as the scroll track and
		// thumb.
		clip.baseClipRegion = new Vector4(0, 0, 300, 300);
		LAFS_SliderSystem list = listPanel.AddComponent<LAFS_SliderSystem>();
		Obj("LAFS_slider_Anchor", listPanel);
		GameObject bar = Obj("LAFS_ScrollBar", browser, 170, 0);
		Sprite(bar, "scroll-track", 20, 300);
		GameObject thumb = Obj("LAFS_Thumb", bar);
		Sprite(thumb, "scroll-thumb", 20, 300);
		thumb.AddComponent<LAFS_Slider_Trigger>().isHorizontal = false;
		GameObject element = Obj("LAFS_Element", browser);
		Sprite(element, "list-item", 300, 60);
		// The element is a template. It is switched off once its label and icon exist,
		// LAFS_SliderSystem gets it as Obj_elemnt, and LAFS_MainScr activates each element that is
		// added.
		element.AddComponent<LAFS_Slider_DragObj>().Obj_panel = listPanel;
		LAFS_slider_element item = element.AddComponent<LAFS_slider_element>();
		item.Tex_folder = new Texture { name = "folder" };
		item.Tex_file = new Texture { name = "file" };
		Label("LAFS_element_Label", element, 0, 0, "");
		Obj("LAFS_element_Ico", element, -120, 0).AddComponent<UITexture>();
		element.SetActive(false);
		list.Obj_elemnt = element;
		list.Obj_slider_y = bar;
		list.isY_slide = true;
		list.isY_slider_tuch = true;

		// Start-up settings, keys and the back button.
		Obj("DontGoToSleep", null).AddComponent<DontGoToSleep>();
		GameObject shown = Obj("StartScr", panel);
		StartScr startScr = shown.AddComponent<StartScr>();
		// Each Gi must be a public instance field of StartScr, since GetField with no flags finds
		// only public ones. A missing name gives null, and SetValue on null throws.
		for (int i = 1; i <= 18; i++)
		{
			GameObject g = Obj("G" + i, shown);
			g.SetActive(false);
			typeof(StartScr).GetField("G" + i).SetValue(startScr, g);
		}
		Obj("KeyboardManager", null).AddComponent<KeyboardManager>().Enabled = true;
		BackButton back = Obj("BackButton", null).AddComponent<BackButton>();
		back.uIButtonBack = Button("ButtonBack", panel, -600, 320).GetComponent<UIButton>();
		// The button and the scene name share index 0 of their arrays, which pairs them.
		back.uIbuttonsStartScene = new[] { Button("ButtonStartScreen", panel, -600, 260).GetComponent<UIButton>() };
		back.sceneNames = new[] { "StartScreen" };
	}
}
