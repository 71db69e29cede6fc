/*
 * Plays and pauses the scene object named AUDIO_SOURCE when clicked or when Return is pressed. It
 * swaps this button's sprite between act and deact, and pl records whether audio is playing.
 */
using UnityEngine;

public class BPlay : MonoBehaviour {
	public Sprite act;
	public Sprite deact;
	public bool pl;

	public void OnClick () {
		if (pl) {
			GameObject.Find("AUDIO_SOURCE").GetComponent<AudioSource>().Pause();
			GetComponent<UISprite>().spriteName = deact.name;
			pl = false;

			// An interstitial ad is shown after pausing only when the NowRecording preference is
			// 0, which is also what GetInt returns when the key is unset.
			if (PlayerPrefs.GetInt ("NowRecording") == 0) {
				AlraTec.Ad.Interstitial.ShowInterstitial ();
			}
		}
		else {
			GameObject.Find("AUDIO_SOURCE").GetComponent<AudioSource>().Play();
			GetComponent<UISprite>().spriteName = act.name;
			pl = true;
		}
	}
	void Start () {
	}



	void Update () {
		if (GameObject.Find("AUDIO_SOURCE").GetComponent<AudioSource>().clip != null && Input.GetKeyDown(KeyCode.Return))
		{
			OnClick ();
		}
		if (GameObject.Find("AUDIO_SOURCE").GetComponent<AudioSource>().clip == null)
		{
			// With no clip loaded, the collider is disabled so the button cannot be clicked.
			GetComponent<BoxCollider>().enabled = false;
		}
		if (GameObject.Find ("AUDIO_SOURCE").GetComponent<AudioSource> ().clip != null && (this.name == "ButtonPlay")) {
			// Near the end of the clip, for example at 99.5 s of a 100 s clip (0.995 > 0.99),
			// playback stops and the sprite resets to play.
			if (GameObject.Find ("AUDIO_SOURCE").GetComponent<AudioSource> ().time/GameObject.Find("AUDIO_SOURCE").GetComponent<AudioSource> ().clip.length > 0.99f) {
				GameObject.Find("AUDIO_SOURCE").GetComponent<AudioSource>().Stop();
				GetComponent<BPlay>().pl = false;
				GetComponent<UISprite>().spriteName = "play-normal";
			}
		}
	}
}
