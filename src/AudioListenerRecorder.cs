/*
 * Records the audio passing through this component's filter callback into one float list between
 * StartRecording and StopRecording, then builds a stereo clip from it for the Play object's
 * AudioSource. While paused, samples are dropped and the timer stops. Update only counts the timer
 * up to duration and then sets PlayerPrefs "rec" to 0, so capture goes on until StopRecording is
 * called.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioListenerRecorder : MonoBehaviour {

	private bool recOutput;
	private List<float> buffer;
	// OnAudioFilterRead runs on the audio thread; this guards the buffer between the two threads.
	private readonly object bufferLock = new object();

	public bool paused;

	public float duration;

	public GameObject Play;

	public float timer;

	private int outputRate = 44100;



	void Awake()
	{
		outputRate = AudioSettings.outputSampleRate;
        PlayerPrefs.SetInt("hasRec", 0);
	}

	void Start()
	{


		paused = false;
	}

	public void pause()
	{
		paused = true;
	}

	public void unpause()
	{
		paused = false;
	}

	public void StartRecording()
	{
		buffer = new List<float>();
		lock (bufferLock) recOutput = true;
		timer = 0;

	}

	void Update()
	{
		if (recOutput)
		{
			if (!paused)
			{
				if(timer < duration) timer += Time.deltaTime;
			} 
			if(timer >= duration)
			{
                    PlayerPrefs.SetInt ("rec", 0);
			}
		}
	}

	public void StopRecording()
	{
			
			if (recOutput) {
				lock (bufferLock) recOutput = false;
				// Frames are the sample count over two because the clip has two channels; at 44100
				// Hz, 88200 buffered floats make one second.
				AudioClip recording = AudioClip.Create ("recorded", buffer.Count / 2, 2, outputRate, false, false);
				recording.SetData (buffer.ToArray (), 0);
				Play.GetComponent<AudioSource> ().clip = recording;
        PlayerPrefs.SetInt("hasRec", 1);
        recording = null;
				Resources.UnloadUnusedAssets ();
			
					
			}
	}

	void OnAudioFilterRead(float[] data, int channels)
	{
		lock (bufferLock)
		if (recOutput && !paused)
		{
			foreach (float f in data)
			{
				buffer.Add(f);
			}
		}
	}
}
