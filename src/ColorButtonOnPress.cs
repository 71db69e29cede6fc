/*
 * Tints a UISprite between the Default and Pressed colors.
 */
using UnityEngine;

public class ColorButtonOnPress : MonoBehaviour {

	public Color Default;
	public Color Pressed;

	public bool LongPress;

	private bool active;

	void Start () {
		active = false;
		this.GetComponent<UISprite> ().color = Default;
	}

	void Update () {

	}

	/// <summary>
	/// With LongPress set, each press toggles the tint and releases are ignored; otherwise the
	/// Pressed tint shows only while the button is held.
	/// </summary>
	void OnPress (bool pressed){
		if (pressed) {
			if (LongPress) {
				if (active) {
					this.GetComponent<UISprite> ().color = Default;
				} else {
					this.GetComponent<UISprite> ().color = Pressed;
				}
				active = !active;
			} else {
				this.GetComponent<UISprite> ().color = Pressed;
			}
		} else if (!LongPress) {
			this.GetComponent<UISprite> ().color = Default;
		}
	}
}
