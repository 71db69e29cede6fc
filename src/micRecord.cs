/*
 * Records from the first microphone at 44100 Hz for at most MAX_REC_TIME seconds, feeding the live
 * samples to WaveRenderer each frame. StartRecording must run first to pick the device and create
 * the clip. StopRecording trims the clip to the elapsed time, saves it through SavWave, hands it
 * to AUDIO_SOURCE and shows an interstitial. The NowRecording preference marks a recording in
 * progress for the ad buttons.
 */
using UnityEngine;
using AlraTec;


public class micRecord : MonoBehaviour {
	
	AudioClip clip; 
	float[] waveSamples;
	public bool recording;
		
	bool micIn; 
	string deviceName; 
	public float recordingTime;	
	
	public int MAX_REC_TIME = 30;
	
	public bool Init()  
    {
            micIn = false; 
            recording = false; 
                
       if (Microphone.devices.Length >0) 
       {   micIn = true; 
           deviceName = Microphone.devices[0]; // Use first device 
           Debug.Log(deviceName); 
           
       }else{  // No mic connected 
                  
              micIn = false;                
              Debug.Log("Microphone not Connected"); 
            } 
              return micIn; 
        
    }
		
	void Start () 
	{
		recording = false;
	}
	
	
	void Update () 
	{	
		if(recording) 
		{			
			recordingTime += Time.deltaTime;		
			Debug.Log("dsfdsf");
			clip.GetData(waveSamples, 0);
			GameObject.Find("WaveRenderer").GetComponent<WaveRenderer>().Redraw(waveSamples);
		}

				
		// recordingTime advances only while recording, so reaching the cap stops the take and
		// resets both button scripts on ButtonRec to their idle state.
		if(recordingTime > MAX_REC_TIME)
		{
			StopRecording();			
			recordingTime = 0;	
						
			GameObject.Find("ButtonRec").GetComponent<RecordButton>().OffState();
			GameObject.Find("ButtonRec").GetComponent<RecordButton>().state = true;
			GameObject.Find("ButtonRec").GetComponent<RecordButton>().ButtonPressed = false;
			GameObject.Find("ButtonRec").GetComponent<ButtonPressScript>().state = true;
			GameObject.Find("ButtonRec").GetComponent<UISprite>().spriteName = "rec-normal";			
		}
	}
	
	public void TrimClip()
	{
		// clip.length is a float, so this works out to 44100 samples per second times the elapsed
		// time; 2.5 s keeps 110250 samples.
		int	recordedSamples  = (int)(clip.samples / clip.length * recordingTime);
		
		float[] sampleData = new float[recordedSamples];
		clip.GetData(sampleData , 0);
		clip = AudioClip.Create("RecordedSound", sampleData.Length, 1, 44100, false, false);

		clip.SetData(sampleData, 0);		
		SaveClip(clip);
        clip = null;
		Resources.UnloadUnusedAssets();
		
		
	}
	
	public void SaveClip(AudioClip clip)
	{
		GetComponent<SavWave>().Save(clip);		
		GameObject.Find("AUDIO_SOURCE").GetComponent<AudioSource>().clip = clip;
	}
	
	public void StartRecording(){
		if (!Init()) return;
		PlayerPrefs.SetInt("NowRecording", 1);
		recording = true;
		// With MAX_REC_TIME at 30, this creates a non-looping buffer of 1,323,000 samples, which
		// is also the size of waveSamples.
		clip = Microphone.Start(deviceName, false, MAX_REC_TIME, 44100);
		waveSamples = new float[clip.samples];
		
		recordingTime = 0;	
	}
	
	
	public void StopRecording() {		
		if(recording) {			
		Microphone.End(deviceName);
		TrimClip();	
		Debug.Log("0");

		recordingTime = 0;	
		recording = false;	
		PlayerPrefs.SetInt("NowRecording", 0);

		//If NowRecording = 0
		//End of Recording
			if(PlayerPrefs.GetInt("NowRecording") == 0){
		AlraTec.Ad.Interstitial.ShowInterstitial();

			}
		}
	}
}
