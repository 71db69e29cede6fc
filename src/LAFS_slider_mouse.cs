/*
 * Provides one shared pointer for the slider scripts. Each frame Pos holds the pointer in world
 * coordinates scaled by 360, and isPressed says whether it is down. Desktop players and editors
 * read the mouse; other platforms read the first touch. isMouseInBox tests Pos against a box
 * placed by summing local positions.
 */
using UnityEngine;

public class LAFS_slider_mouse : MonoBehaviour {

	public bool isPC;
	public Vector3 Pos;
	public bool isPressed;

	// Use this for initialization
	void Start () {
		if (Application.platform==RuntimePlatform.OSXPlayer){
			isPC=true;
		}
		if (Application.platform==RuntimePlatform.WindowsPlayer){
			isPC=true;
		}
		if (Application.platform==RuntimePlatform.WindowsEditor){
			isPC=true;
		}
		if (Application.platform==RuntimePlatform.OSXEditor || Application.platform==RuntimePlatform.LinuxPlayer || Application.platform==RuntimePlatform.LinuxEditor){
			isPC=true;
		}
		Input.multiTouchEnabled = false;

		Input.simulateMouseWithTouches = true;

	}
	
	// Update is called once per frame
	void Update () {
		if (isPC==false){
			if (Input.touchCount == 0) {
					isPressed = false;
			} else {
				isPressed = true;
				Pos = Input.GetTouch (0).position;

				Pos = Camera.main.ScreenToWorldPoint (Pos);
				Pos=new Vector3 (Pos.x*360, Pos.y*360, 0);
				Debug.Log(Pos);

			}
		}
		else{
			if(Input.GetMouseButton(0)){
				isPressed=true;
			}
			else{
				isPressed=false;
			}
			Pos =  Input.mousePosition;

			Pos = Camera.main.ScreenToWorldPoint (Pos);
			Pos=new Vector3 (Pos.x*360, Pos.y*360, 0);
		}
	}

	public bool isMouseInBox(GameObject Obj, float Vc_x, float Vc_y, float Vsc_x, float Vsc_y){

		// The object or one of its ancestors must be named Panel or Main Camera, because the loop
		// climbs parents until it meets one; that object's own position is not added. The bounds
		// are strict, so a point on an edge counts as outside.
		while (Obj.name != "Panel" && Obj.name != "Main Camera") {
				Vc_x += Obj.transform.localPosition.x;
				Vc_y += Obj.transform.localPosition.y;
				Obj = Obj.transform.parent.gameObject;
		}


		if(Pos.x>Vc_x - Vsc_x/2 && Pos.x<Vc_x + Vsc_x/2 && Pos.y>Vc_y - Vsc_y/2 && Pos.y<Vc_y + Vsc_y/2){
			return true;
		}

		return false;
	}
}
