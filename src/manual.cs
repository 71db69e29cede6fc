/*
 * Hides btnm on click or Backspace, but only when sel is set.
 */
using UnityEngine;

public class manual : MonoBehaviour 
{	
	public GameObject btnm; 
	public bool sel; 

	void  OnClick()  
	{
		if(sel){
			btnm.SetActive(false);
		}
	}	

	void  Start (){	}	

	void  Update (){
		if(Input.GetKeyDown(KeyCode.Backspace)){
			OnClick();
		}
	}
}
