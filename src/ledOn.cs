/*
 * Each click flips activat and swaps the led and btn sprites together, between the white/normal
 * pair and the red/pressed pair.
 */
using UnityEngine;

public class ledOn : MonoBehaviour 
{	
	public GameObject led; 
	public GameObject btn; 
	public bool activat; 

	void  OnClick()  
	{
		if(activat){
			led.GetComponent<UISprite>().spriteName = "fx_lamp-white@2x";
			btn.GetComponent<UISprite>().spriteName = "fx-normal";
			activat = false;
		} else {
			led.GetComponent<UISprite>().spriteName = "fx_lump-red";
			btn.GetComponent<UISprite>().spriteName = "fx-pressed";
			activat = true;
		}
	}	

	void  Start (){	}	

	void  Update (){	}
}
