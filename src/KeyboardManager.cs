/*
 * Polls keys each frame while Enabled and raises static events for Left Alt shortcuts and Space,
 * so listeners subscribe without a reference to this component. Alt+Comma and Alt+O return at
 * once. Alt+S is checked on its own and can fire together with one match from the else-if chain
 * that follows.
 */
using UnityEngine;

public class KeyboardManager : MonoBehaviour 
{
	public delegate void KeyboardAction();
	public static event KeyboardAction SettingsPressed;
	public static event KeyboardAction ZoomOutPressed;
	public static event KeyboardAction ZoomInPressed;
	public static event KeyboardAction PastePressed;
	public static event KeyboardAction OpenPressed;
	public static event KeyboardAction SavePressed;
	public static event KeyboardAction CopyPressed;
	public static event KeyboardAction CutPressed;
	public static event KeyboardAction SpacePressed;
	public static event KeyboardAction ExitPressed;

	public bool Enabled;

	void Update ()
	{
		if (Enabled)
		{
			// The early return means that in a frame where Settings or Open fires, no other key is
			// checked.
			if (Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.Comma))
			{
				// An event with no subscribers is null, and invoking it unchecked would throw.
				if (SettingsPressed != null)
					SettingsPressed();
				return;
			}
			if (Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.O))
			{
				if (OpenPressed != null)
					OpenPressed();
				return;
			}
			if (Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.S) && SavePressed != null)
			{
				SavePressed();
			}
			if (Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.C))
			{
				if (CopyPressed != null)
					CopyPressed();
			}
			else if (Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.V))
			{
				if (PastePressed != null)
					PastePressed();
			}
			else if (Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.X))
			{
				if (CutPressed != null)
					CutPressed();
			}
			else if (Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.Equals))
			{
				if (ZoomInPressed != null)
					ZoomInPressed();
			}
			else if (Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.Minus))
			{
				if (ZoomOutPressed != null)
					ZoomOutPressed();
			}
			else if (Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.Q))
			{
				if (ExitPressed != null)
					ExitPressed();
			}
			else if (Input.GetKeyDown(KeyCode.Space))
			{
				if (SpacePressed != null)
					SpacePressed();
			}
		}
	}
}
