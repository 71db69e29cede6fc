/*
 * On start, keeps the app running when unfocused and disables screen sleep.
 */
using UnityEngine;

public class DontGoToSleep : MonoBehaviour 
{	

	void Start () 
	{
		Application.runInBackground = true;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
}
