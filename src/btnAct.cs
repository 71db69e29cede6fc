/*
 * Record button driven by on, which this class reads but never changes. A click with on set starts
 * micRecord on the Camera object and shows Record_Redlabel; otherwise the click stops recording
 * and shows Record_label.
 */
using UnityEngine;

public class btnAct : MonoBehaviour 
{	
	public UnityEngine.Sprite Press; 
	public UnityEngine.Sprite OnPress; 
	public bool on; 

	void  OnClick()  
	{
		if(on){
		PresOn();
		} else {
	     PresOff(); 
		}
	}	
	void  PresOn ()  
	{	          
		GameObject.Find("Camera").GetComponent<micRecord> ().StartRecording ();			
		this.GetComponent<UISprite>().spriteName = Press.name;

	    GameObject.Find ("Record_Redlabel").GetComponent<UILabel> ().alpha = 1;
		GameObject.Find ("Record_label").GetComponent<UILabel> ().alpha = 0;
	}	

	void  PresOff (){	
		GameObject.Find("Camera").GetComponent<micRecord> ().StopRecording ();			
		this.GetComponent<UISprite>().spriteName = OnPress.name;
		GameObject.Find ("Record_Redlabel").GetComponent<UILabel> ().alpha = 0;
		GameObject.Find ("Record_label").GetComponent<UILabel> ().alpha = 1;
	} 

	/// <summary>
	/// Makes Record_StartLabel visible when the scene starts.
	/// </summary>
	void  Start (){
		GameObject.Find ("Record_StartLabel").GetComponent<UILabel> ().alpha = 1;
	}	

	void  Update (){	
				
	}

}
