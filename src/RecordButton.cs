using UnityEngine;

/// <summary>
/// A press while idle starts the microphone recording of micRecord on Camera; the next press stops
/// it. state is true while idle, as ButtonPressScript.state.
/// </summary>
public class RecordButton : MonoBehaviour {

	public bool state = true;
	public bool ButtonPressed;

	void OnPress (bool pressed){
		if (!pressed || !enabled) {
			return;
		}
		micRecord mic = GameObject.Find("Camera").GetComponent<micRecord>();
		if (state) {
			mic.StartRecording();
			state = !mic.recording;
			ButtonPressed = mic.recording;
		} else {
			mic.StopRecording();
			OffState();
		}
	}

	/// <summary>
	/// Back to idle after a stop; a record now exists for RecLed.
	/// </summary>
	public void OffState(){
		state = true;
		ButtonPressed = false;
		GlobalVarOnRecLed.recordExisting = true;
	}
}
