/*
 * Lets a scroll bar thumb be dragged. While the pointer stays pressed, the pointer coordinate
 * along the thumb's axis plus a grab offset is passed to the owning LAFS_SliderSystem's
 * SliderCoorToPos. The owning panel and the axis are set through Table_sv and isSlider_x_sv by
 * that panel's Awake.
 */
using UnityEngine;

public class LAFS_Slider_Trigger : MonoBehaviour {
	private GameObject Table;
	public GameObject Obj_camera;
	private bool isSlider_x;
	public bool isHorizontal;

	private bool isPressed=false;

	private float V_div;

	public GameObject Table_sv{
		set {Table = value;}
	}
	public bool isSlider_x_sv{
		set {isSlider_x=value;}
	}
	public bool isPressed_sv{
		get{return isPressed;}
	}
	 
	
	// Use this for initialization
	void Start () {
		if(Obj_camera==null){
			Obj_camera=GameObject.Find ("Main Camera").gameObject;
		}


		
	}
	void Update () {
		if(Input.GetMouseButtonUp(0)){
			isPressed=false;
		}
	}
	
	void FixedUpdate () {
		// Releases when the shared pointer is no longer pressed; Update also releases on mouse-up.
		if(Obj_camera.GetComponent<LAFS_slider_mouse>().isPressed==false){
			isPressed=false;
		}
		GetComponent<UISprite>().alpha =1;
		if (isPressed == true) {
			GetComponent<UISprite>().alpha =0.75f;
			float Vct;
			if(isHorizontal){
				Vct=Obj_camera.GetComponent<LAFS_slider_mouse>().Pos.x;
			}
			else{
				Vct=Obj_camera.GetComponent<LAFS_slider_mouse>().Pos.y;
			}
			if(isSlider_x){
				Table.GetComponent<LAFS_SliderSystem>().SliderCoorToPos(Vct+V_div,0);
			}
			else{
				Table.GetComponent<LAFS_SliderSystem>().SliderCoorToPos(0,Vct+V_div);
			}
		}
		else if (Obj_camera.GetComponent<LAFS_slider_mouse> ().isPressed==true && Obj_camera.GetComponent<LAFS_slider_mouse>().isMouseInBox(gameObject, 0, 0,GetComponent<UISprite>().width, GetComponent<UISprite>().height)) {
			// A thumb at full size 1 cannot be grabbed, since all the content is already visible.
			// V_div keeps the gap between the thumb's local position and the pointer, so the thumb
			// does not jump to the pointer.
			if ((isSlider_x==false && Table.GetComponent<LAFS_SliderSystem> ().Slider_size_sv.y != 1) || (isSlider_x==true && Table.GetComponent<LAFS_SliderSystem> ().Slider_size_sv.x != 1)) {
				isPressed=true;
				if(isHorizontal==false){
					V_div=transform.localPosition.y-Obj_camera.GetComponent<LAFS_slider_mouse>().Pos.y;
				}
				else{
					V_div=transform.localPosition.x-Obj_camera.GetComponent<LAFS_slider_mouse>().Pos.x;
				}
			}
		}
	}

}
