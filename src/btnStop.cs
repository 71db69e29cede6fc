/*
 * Stops the AUDIO_SOURCE object's audio on click, but only while pl is set.
 */
using UnityEngine;

public class btnStop : MonoBehaviour 
{	
	public GameObject Bpl; 
	public bool pl;
	 
	void  OnClick()  
	{	
		if(pl){
		GameObject.Find("AUDIO_SOURCE").GetComponent<AudioSource>().Stop();		
		}
	}	
			
	void  Start (){	}	

	void  Update (){	}
}
