/*
 * Shows ActiveSprite on click when state is set and DiactiveSprite otherwise; this class never
 * changes state.
 */
using UnityEngine;

public class rec : MonoBehaviour 
{	
	public UnityEngine.Sprite ActiveSprite; 
	public UnityEngine.Sprite DiactiveSprite; 
	public bool state;    
	
	void  OnClick()
	{
		if(state){
			this.GetComponent<UISprite>().spriteName = ActiveSprite.name;		
		} else { 
			this.GetComponent<UISprite>().spriteName = DiactiveSprite.name;	
			Debug.Log("DeactSp");	
		}
	}	
	
	void  Start (){	}	

	void  Update (){	}
}
