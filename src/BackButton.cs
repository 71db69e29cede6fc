/*
 * Keeps a static stack of back actions that every instance shares. The menu scene resets the stack
 * and seeds it with a quit action. StartScene pushes an action that pops itself and reloads the
 * calling scene, and Escape or the back button runs the top entry. The static wasCalled flag is
 * cleared half a second after each run, so a held Escape key does not fire every frame.
 */
using UnityEngine;
using System;

public class BackButton : MonoBehaviour
{
	public UIButton uIButtonBack;
	public UIButton[] uIbuttonsStartScene;
	public string[] sceneNames;
	/// <summary>
	/// Build index of the menu scene, the only place the stack is created; until then AddAction
	/// just logs a warning on the caught NullReferenceException.
	/// </summary>
	const int menuScene = 1;

	const bool logEvents = true;

	static bool wasCalled;

	public delegate void Action();

	static System.Collections.Generic.List<Action> onBackPressed = null;

	void Awake()
	{

		if (Application.loadedLevel == menuScene)
		{
			//this is improtant step if we return to the menu 
			//we need to clean back actions manually
			if (onBackPressed == null) onBackPressed = new System.Collections.Generic.List<Action>();
			else onBackPressed.Clear();
			// add action exit of the app when we return to back button while we are in menu scene 
			AddAction(delegate()
			{
				Debug.Log("Action Quit");
				Application.Quit();
			});
		}


		if (uIButtonBack)
            EventDelegate.Add(uIButtonBack.onClick, delegate {
                ExecuteBackAction();
            });


		// Buttons and scene names are paired by index up to the shorter array; num copies i so
		// each delegate captures its own index rather than the final loop value.
		for (int i = 0; i < Mathf.Min(uIbuttonsStartScene.Length, sceneNames.Length); i++)
		{
			int num = i;
			if (uIbuttonsStartScene[num] != null & sceneNames[num] != String.Empty)
            {
                EventDelegate.Add(uIbuttonsStartScene[num].onClick, delegate
                {
                    StartScene(sceneNames[num]);
                });
            }
		}

		
		wasCalled = false;
	}

	public static void AddAction(Action action)
	{
		try
		{
			onBackPressed.Add(action);
			Debug.Log("Added, total actions: " + onBackPressed.Count);
		}
		catch (NullReferenceException) { Debug.LogWarning("Check back button script. Exception has occurred when trying to add action to list"); }

	}

	public static void RemoveLastAction()
	{
		try
		{
			// On an empty list Count - 1 is -1, which RemoveAt rejects with
			// ArgumentOutOfRangeException, caught below.
			onBackPressed.RemoveAt(onBackPressed.Count - 1);
			Debug.Log("Removed, total actions: " + onBackPressed.Count);
		}
		catch (NullReferenceException) { Debug.LogWarning("MAD TEMPLATE WARNING: Check back button script. Exception has occurred when trying to remove action from list"); }
		catch (ArgumentOutOfRangeException) { Debug.LogWarning("MAD TEMPLATE WARNING: Back button list argument becomes zero or less"); }

	}

	public void ExecuteBackAction()
	{
		try
		{
			Debug.Log("Back pressed, action index = " + (onBackPressed.Count - 1));
			wasCalled = true;
			// Example: after menu, then scene A, then scene B, the stack is quit, back-to-menu,
			// back-to-A, so this runs back-to-A, which removes itself and loads A.
			Action action = onBackPressed[onBackPressed.Count - 1];
			action.Invoke();
			Invoke("SetWasCalledFalse", 0.5f);
		}
		catch (NullReferenceException)
		{
			Debug.LogWarning("MAD TEMPLATE WARNING: Check back button script. Exception has occurred when trying to execute back action to list");
			Application.Quit();
		}
	}

	public static void StartScene(string scene_name)
	{
		// Captured before the load so the pushed action returns to the scene that started it.
		int currentLevel = Application.loadedLevel;
		AddAction(delegate()
		{
			RemoveLastAction();
			Application.LoadLevel(currentLevel);
		});
		Application.LoadLevel(scene_name);
	}

	void Update()
	{
		if (Input.GetKey(KeyCode.Escape) & !wasCalled)
			ExecuteBackAction();
	}

	void SetWasCalledFalse()
	{
		wasCalled = false;
	}
}
