/*
 * Splash screen that skips ahead at once if BuyPackage_0 is 1. Otherwise it counts down on
 * textWait before loading the next scene, and an ad cross-click event can load that scene early.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AlraTec;

public class StartScreen : MonoBehaviour {
	public UnityEngine.UI.Text textWait;
	/// <summary>
	/// Starts at 11 and drops once per second, so the text shows 10 down to 1 and the scene loads
	/// about ten seconds in.
	/// </summary>
	int num = 11;

	void Start () {

		PlayerPrefs.SetInt("StartPurchase", 0);
		if(PlayerPrefs.GetInt("BuyPackage_0") == 1)
		Application.LoadLevel(Application.loadedLevel + 1);
		else if(textWait != null)
	    StartCoroutine(FakeTimer());

		AlraTec.Ad.EnableCross(false);
		AlraTec.Ad.CrossClicked += NoAds;
	}

	IEnumerator FakeTimer(){
		yield return new WaitForSeconds(1.0f);
		num--;
		this.transform.GetChild(6).gameObject.SetActive(false);
		textWait.text = "Application will be launched in " + num.ToString();
		if(num == 1){
			AlraTec.Ad.Interstitial.ShowInterstitial();
			AlraTec.Ad.CrossClicked -= NoAds;
			Application.LoadLevel(Application.loadedLevel + 1);
			
		}
		else{
			StartCoroutine(FakeTimer());
		}
			
	}

	public void NoAds(){
		PlayerPrefs.SetInt("StartPurchase", 1);
		if(textWait != null)
			StopCoroutine("FakeTimer");

	    AlraTec.Ad.CrossClicked -= NoAds;
		Application.LoadLevel(Application.loadedLevel + 1);
	}

	private void OnDestroy()
	{
		AlraTec.Ad.CrossClicked -= NoAds;
	}

}
