/*
 * On a press, and only when a recording exists, flips the shared AllClipRecording flag and swaps
 * RecordButton for ButtonPressScript.
 */
using UnityEngine;

public class GlobalVarOnRecLed : MonoBehaviour {

	public static bool AllClipRecording;
	public static bool recordExisting;

	public static bool showPath;

	void OnPress (bool pressed)
	{

		if(pressed)
		{
			if(recordExisting)
			{
				AllClipRecording = !AllClipRecording;
				gameObject.GetComponent< ButtonPressScript >().enabled = true;
				gameObject.GetComponent< RecordButton >().enabled = false;
			}
		}
	}
}
