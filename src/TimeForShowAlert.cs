/*
 * Shows a fading panel that offers ad removal or a paid version, in turn with interstitial ads.
 * Awake finds the buttons by fixed child positions, hides the panel and subscribes Reset to the
 * interstitial Finished and VideoFinished events, so the interval timer restarts after each ad.
 * ShowAlert is the entry point: the very first call shows an interstitial directly, later calls
 * fade the panel in, and a call while the panel is clickable closes it and shows an ad.
 * StateClick, the time stamp and the static StartAdsDontAlert carry this state between calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TimeForShowAlert : MonoBehaviour {

    /// <summary>
    /// True only from a finished fade-in until Close, BuyInApp or GetPro_Url; ShowAlert uses it to
    /// choose between opening and closing.
    /// </summary>
    private bool StateClick;

    public static System.Action<bool> EventDisableBlockScreen;

    [Header("Varible for test in app")]
    public bool TEST;

    private readonly string[] inputString = new string[] {"Would you like to remove unwanted ads?",
        "Stop pop-up ads right now!",
        "Disable ads to enjoy the app without any nuisances!",
        "It is so simple to remove ads! Do you want to do it right now?",
        "Tired of annoying ads? Remove it in one click!"};

    [Header("Use show Ads in focus")]
    public bool UseFocus = true;

    /// <summary>
    /// Static, so all instances share it: while true, ShowAlert skips the panel and calls ADS_Show,
    /// which clears it.
    /// </summary>
    public static bool StartAdsDontAlert = true;

    [Header("Use animation print")]
    public bool UseAnimationPrint = true;

    private bool isBuy;

    [Header("Use animation icon")]
    private bool GetProState;

    [Header("Time delay for switch pictures")]
    public float TimeDelay = 0.1f;

    [Header("Step for a smooth transition")]
    public float SpeedForAlpha = 0.01f;

    [Header("Max time for show alert (seconds)")]
    [Range(1, 180)]
    public float DeltaTime = 60;

    private float time;
    [Header("Picture for icon")]
    public Texture PictureForIcon;

    private int num;

    [Header("Phrases array")]
    public List<string> ArrayDescription = new List<string>();
    private List<Texture> ArrayTexture = new List<Texture>();

    [Header("Link of the paid version")]
    public string LinkPaidVersion;

    private UIPanel PanelAlert;
    private UILabel Description;

    [Header("GameObject to store script")]
    public GameObject PanelShop;

    [Header("GameObject to loading buy")]
    public GameObject BackgroudForExit;

    private UIButton Buy;
    private UIButton GetPro;
    private UIButton CrossExit;

    void Awake()
    {
        PanelAlert = GetComponent<UIPanel>();
        // These are fixed child indices, so reordering the panel hierarchy breaks the lookups.
        Buy = PanelAlert.transform.GetChild(0).GetChild(3).GetChild(1).GetComponent<UIButton>();
        GetPro = PanelAlert.transform.GetChild(0).GetChild(3).GetChild(0).GetComponent<UIButton>();
        CrossExit = PanelAlert.transform.GetChild(0).GetChild(0).GetComponent<UIButton>();
        Description = transform.GetChild(0).GetChild(2).GetComponent<UILabel>();


        Reset();
        // Buttons stay unclickable until a fade-in completes.
        DisableCollider(false);
        PanelAlert.alpha = 0;
        PanelAlert.transform.GetChild(0).GetComponent<UITexture>().alpha = 0;

        // The phrases are appended to any set in the Inspector, so ArrayDescription holds at least
        // these five when a phrase is picked.
        ArrayDescription.AddRange(inputString);

        EventDelegate.Add(CrossExit.onClick, Close);
        EventDelegate.Add(Buy.onClick, BuyInApp);
        EventDelegate.Add(GetPro.onClick, GetPro_Url);

        // Removing the handler before adding it keeps Reset subscribed only once from this
        // instance.
        AlraTec.Ad.Interstitial.Finished -= Reset;
        AlraTec.Ad.Interstitial.VideoFinished -= Reset;
        AlraTec.Ad.Interstitial.Finished += Reset;
        AlraTec.Ad.Interstitial.VideoFinished += Reset;
    }

   public static void ADS_Show() {

        AlraTec.Ad.Interstitial.ShowInterstitial();

        StartAdsDontAlert = false;

        Debug.Log("ADS");
    } 

    public void ShowAlert()
    {
        if (!StateClick)
        {
            // ControllAlert is read first and resets the timer whenever the interval has passed,
            // even if the other conditions then fail.
            if ((ControllAlert || AlraTec.Ad.Interstitial.IsVideoLoaded()) && !StartAdsDontAlert && !AlraTec.Ad.Banner.IsAdDisabled())
            {
                StartCoroutine(AnimShowAlert(true));
                Debug.Log("SHOW_Alert");
            }
            else
            {
                if (StartAdsDontAlert && !AlraTec.Ad.Banner.IsAdDisabled())
                {
                    ADS_Show();
                    Debug.Log("FirstShowAds");
                }
            }
        }
        else
        {
            Close();
            Debug.Log("ShowAds");
        }
    }

    /// <summary>
    /// Fades the panel, then its first child texture, by one SpeedForAlpha step per frame; with
    /// 0.01 each fade takes about 100 frames. Showing also raises the background to 0.7, which
    /// hiding does not lower.
    /// </summary>
    IEnumerator AnimShowAlert(bool state)
    {
        if (state)
            while (PanelAlert.alpha < 1)
            {
                PanelAlert.alpha += SpeedForAlpha;
                yield return null;
            }
        else
            while (PanelAlert.alpha > 0)
            {
                PanelAlert.alpha -= SpeedForAlpha;
                yield return null;
            }

        if (state)
            while (PanelAlert.transform.GetChild(0).GetComponent<UITexture>().alpha < 1)
            {
                PanelAlert.transform.GetChild(0).GetComponent<UITexture>().alpha += SpeedForAlpha;
                yield return null;
            }
        else
            while (PanelAlert.transform.GetChild(0).GetComponent<UITexture>().alpha > 0)
            {
                PanelAlert.transform.GetChild(0).GetComponent<UITexture>().alpha -= SpeedForAlpha;
                yield return null;
            }

        if (state)
            while (BackgroudForExit.transform.GetComponent<UITexture>().alpha < 0.7)
            {
                BackgroudForExit.transform.GetComponent<UITexture>().alpha += SpeedForAlpha;
                yield return null;
            }


        // Разрешение нажатий по кнопкам рекламного окна
        DisableCollider(state);
        // StateClick is set only after all fades finish, so a ShowAlert call during fade-in does
        // not close the panel.
        if (state)
            StateClick = true;

        if (!state)
        {
            Description.text = string.Empty;
        }
        else
        {
            string strInput = string.Empty;

            // Random.Range with int bounds excludes the upper one, so any index from 0 to Count -
            // 1 can be picked.
            string des = ArrayDescription[UnityEngine.Random.Range(0, ArrayDescription.Count)];

            if (UseAnimationPrint)
            {
                // Typewriter effect: a 40-character phrase takes about 2 seconds at 0.05 seconds
                // per character.
                for (int i = 0; i < des.Length; i++)
                {
                    strInput += des[i];
                    Description.text = strInput;
                    yield return new WaitForSeconds(0.05f);
                }
            }
            else
            {
                Description.text = des;
            }
        }
    }

    /// <summary>
    /// Fades out and restarts the interval without showing an ad.
    /// </summary>
    public void BuyInApp()
    {
        Debug.Log("BuyNoAds");
        StartCoroutine(AnimShowAlert(false));
        StateClick = false;
        Reset();
    }

    public void Close()
    {
        // Unlike BuyInApp, this also shows an interstitial after starting the fade-out.
        StartCoroutine(AnimShowAlert(false));
        AlraTec.Ad.Interstitial.ShowInterstitial();
        StateClick = false;
        Reset();
        Debug.Log("Show_ADS_CloseAlert");
    }

    /// <summary>
    /// Leaves the timer as it is, unlike Close and BuyInApp.
    /// </summary>
    public void GetPro_Url()
    {
        GetProState = true;
        StartCoroutine(AnimShowAlert(false));
        StateClick = false;
        Application.OpenURL(LinkPaidVersion);
        Debug.Log("GetPro");
    }

    /// <summary>
    /// Проверка интервала
    /// </summary>
    public bool ControllAlert
    {
        get
        {
            // Example: with DeltaTime 60, last reset at 10 s and now 75 s, 65 >= 60, so time
            // becomes 75 and the result is TEST; before 70 s it stays false.
            if (Time.time - time >= DeltaTime)
            {
                time = Time.time;
                if (TEST) return true; else return false;
            }
            else
                return false;
        }
    }

    /// <summary>
    /// Called in Awake, after ads finish, and from BuyInApp and Close, so the interval counts from
    /// the latest of these.
    /// </summary>
    private void Reset()
    {
        time = Time.time;
    }

    private void OnDestroy()
    {
        // Unsubscribes so the interstitial events stop calling Reset on a destroyed component.
        AlraTec.Ad.Interstitial.Finished -= Reset;
        AlraTec.Ad.Interstitial.VideoFinished -= Reset;
    }

    /// <summary>
    /// The background's collider is toggled together with the three buttons.
    /// </summary>
    private void DisableCollider(bool On)
    {
        GetPro.GetComponent<BoxCollider>().enabled = On;
        Buy.GetComponent<BoxCollider>().enabled = On;
        BackgroudForExit.GetComponent<BoxCollider>().enabled = On;
        CrossExit.GetComponent<BoxCollider>().enabled = On;
    }
}
