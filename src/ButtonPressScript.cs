/*
 * Swaps a UISprite between two sprites as a button is pressed, with one path for the object named
 * RecLed and another for every other object. The RecLed path reacts only while
 * GlobalVarOnRecLed.recordExisting is true. For the objects named ButtonRec and ButtonPlay, the
 * state field flips on presses, and CircleRotation and micRecord read or reset that field.
 */
using UnityEngine;
using AlraTec;

public class ButtonPressScript : MonoBehaviour {

	public UnityEngine.Sprite ActiveSprite;
	public UnityEngine.Sprite DiactiveSprite;

	public bool LongPress;
	public bool OncePressable;
	public bool buttonPressed;

	/// <summary>
	/// In this class, a press on ButtonRec or ButtonPlay flips this to false. The next press then
	/// restores the inactive sprite and flips it back to true.
	/// </summary>
	public bool state = true;

	// Use this for initialization
	void Start () {
		buttonPressed = false;
		this.GetComponent<UISprite> ().spriteName = DiactiveSprite.name;
	}
	
	// Update is called once per frame
	void Update () {

	}


	public void OnPress (bool pressed){
		if (this.gameObject.name == "RecLed") {
			if (GlobalVarOnRecLed.recordExisting == true) {
				if (pressed) {
					if (LongPress) {
						if (!buttonPressed) {
							this.GetComponent<UISprite> ().spriteName = ActiveSprite.name;
						} else {
							this.GetComponent<UISprite> ().spriteName = DiactiveSprite.name;
							buttonPressed = false;
							Debug.Log ("DeactSp");
						} 
					} else {
						this.GetComponent<UISprite> ().spriteName = ActiveSprite.name;
					}


				} else {
					if (!LongPress && !OncePressable) {
						this.GetComponent<UISprite> ().spriteName = DiactiveSprite.name;
					}
				}
			}
		} else {
			if (pressed) {
				if (state == true) {
					this.GetComponent<UISprite> ().spriteName = ActiveSprite.name;
					if ((this.gameObject.name == "ButtonRec") || (this.gameObject.name == "ButtonPlay")) {
						state = !state;			
					}
				} else { 
					this.GetComponent<UISprite> ().spriteName = DiactiveSprite.name;
					state = !state;

					Debug.Log ("DeactSp");
				} 
			}                    
		}
	}
}
