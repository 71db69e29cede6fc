using UnityEngine;

public class volumeOutput : MonoBehaviour {



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Looks the source up by name each frame; a missing "AUDIO_SOURCE" object throws here.
        GameObject.Find("AUDIO_SOURCE").GetComponent<AudioSource>().volume = GetComponent<UIFader>().value;
	}
}
