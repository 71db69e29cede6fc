/*
 * Shows an interstitial ad whenever the button goes down and NowRecording is 0.
 */
using UnityEngine;

public class button_showInterstitial : MonoBehaviour {

	void Start () {
		
	}

	void Update () {
		
	}

	void OnPress(bool isPressed)
	{
	    if (isPressed){
			if(PlayerPrefs.GetInt("NowRecording") == 0){
			  AlraTec.Ad.Interstitial.ShowInterstitial();
			}
		} else {
			isPressed = !isPressed;		
		}
	}
}
