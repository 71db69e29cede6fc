/*
 * Stops playback from a press or the S key, but only while ButtonPlay's pl is set. It halts
 * AUDIO_SOURCE, clears pl, restores the play sprite, and shows an interstitial only when
 * NowRecording is 0.
 */
using UnityEngine;
using AlraTec;

public class StopButon : MonoBehaviour {

	void Start () {
		
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.S)) {
			OnPress (true);
		}
	}

	void OnPress (bool pressed){
		if (pressed && GameObject.Find ("ButtonPlay").GetComponent<BPlay> ().pl) {
			GameObject.Find ("AUDIO_SOURCE").GetComponent<AudioSource> ().Stop ();
			GameObject.Find ("ButtonPlay").GetComponent<BPlay> ().pl = false;
			GameObject.Find ("ButtonPlay").GetComponent<UISprite> ().spriteName = "play-normal";
			if (PlayerPrefs.GetInt ("NowRecording") == 0) {
				AlraTec.Ad.Interstitial.ShowInterstitial ();
			}
		}
	}
}
