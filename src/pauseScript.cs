/*
 * Mutes sound while an interstitial or video ad is showing and restores it afterwards, with G and
 * H as keyboard shortcuts.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using AlraTec;

public class pauseScript : MonoBehaviour
{
	public List<AudioSource> listOfAudio ;
	public List<AudioSource> listOfMuteAudio;
	public bool onStart;
	public bool state;
	
	private void Awake()
	{
		AlraTec.Ad.Interstitial.Impression += OnPause;
		AlraTec.Ad.Interstitial.Finished += OffPause;
		AlraTec.Ad.Interstitial.VideoImpression += OnPause;
		AlraTec.Ad.Interstitial.VideoFinished += OffPause;
	}

	public void OffPause(){
	     state = false;
		for (int i = 0; i < listOfMuteAudio.Count; i++) {
			listOfMuteAudio[i].mute = false;
		}

	}

	public void OnPause() {
		// The guard stops a second call from rebuilding the lists while sound is already muted. A
		// rebuild would leave listOfMuteAudio empty, so OffPause would unmute nothing.
		if(state == false){
		state = true;
		listOfAudio.Clear();
		listOfMuteAudio.Clear();
       listOfAudio = FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().ToList();
			for (int i = 0; i < listOfAudio.Count; i++) {

				if (listOfAudio[i].mute == false) {
			        listOfAudio[i].mute = true;
					// Only sources that were audible get recorded, so OffPause leaves sources that
					// were muted beforehand still muted.
					listOfMuteAudio.Add(listOfAudio[i]);
				
				}

			}
		}
	}



	private void Update()
	{
		//Key "g" is turning Off sound and Key "h" is turning ON sound
		if (Input.GetKeyDown(KeyCode.G))
		{
			OnPause();

		}
		
		if (Input.GetKeyDown(KeyCode.H))
		{       
			OffPause();

		}

	}

	/// <summary>
	/// Unsubscribes from the ad events so they stop calling into a destroyed object.
	/// </summary>
	private void OnDestroy()
	{
		AlraTec.Ad.Interstitial.Impression -= OnPause;
		AlraTec.Ad.Interstitial.Finished -= OffPause;
		AlraTec.Ad.Interstitial.VideoImpression -= OnPause;
		AlraTec.Ad.Interstitial.VideoFinished -= OffPause;
	}
}
