/*
 * Turns a short press on a list item into a click reported through isPresed, and drops presses
 * that become scrolls. A press arms a wait only outside the panel's stasis, inside both the item
 * and panel boxes, and within fixed position bounds. Releasing while still waiting sets isPresed,
 * which LAFS_slider_element consumes.
 */
using UnityEngine;

public class LAFS_Slider_DragObj : MonoBehaviour {
	private float V_div_x;
	private float V_div_y;
	private float x_size=50;
	private float y_size=75;
	private bool isWait;
	private int V_timer;
	public GameObject Obj_panel;
	public bool isPresed;

	// Use this for initialization
	void Start () {
		// The hit box takes the sprite's size; the 50 by 75 defaults apply only until Start runs.
		x_size = GetComponent<UISprite> ().width;
		y_size = GetComponent<UISprite> ().height;
	}

	// Update is called once per frame
	void Update () {


		if (isWait) {
			if(GameObject.Find("Main Camera").GetComponent<LAFS_slider_mouse>().isMouseInBox(gameObject, 0, 0,x_size, y_size) == false){
				isWait=false;
			}
		}

		if (Obj_panel.GetComponent<LAFS_SliderSystem> ().V_stasis_timer_sv != 1) {
						if (Input.GetMouseButtonDown (0) == true) {
								// Sums the local positions of the item and its three nearest
								// ancestors, so the item needs at least three parents.
								float Vax=transform.localPosition.x+transform.parent.localPosition.x+transform.parent.parent.localPosition.x+transform.parent.parent.parent.localPosition.x;
								if(Vax>-700 && Vax<700){
									float Vay=transform.localPosition.y+transform.parent.localPosition.y+transform.parent.parent.localPosition.y+transform.parent.parent.parent.localPosition.y;
									if(Vay>-400 && Vay<400){
										if (GameObject.Find ("Main Camera").GetComponent<LAFS_slider_mouse> ().isMouseInBox (gameObject, 0, 0, x_size, y_size) == true && GameObject.Find ("Main Camera").GetComponent<LAFS_slider_mouse> ().isMouseInBox (Obj_panel, 0, 0, Obj_panel.GetComponent<UIPanel> ().width, Obj_panel.GetComponent<UIPanel> ().height) == true) {
											V_div_x = Obj_panel.GetComponent<LAFS_SliderSystem>().V_slider_pos_sv.x;
											V_div_y = Obj_panel.GetComponent<LAFS_SliderSystem>().V_slider_pos_sv.y;
											V_timer = 0;
											isWait = true;
										}
									}
								}
						}
				}

		if (Input.GetMouseButtonUp (0)) {
			if (isWait) {
							isPresed = true;
					isWait=false;
			}
		}

		if (isWait) {
			// The wait is dropped if the panel's scroll position moves by more than 0.01 on either
			// axis, if the pointer leaves the item, or after more than 60 frames.
			if(Mathf.Abs(V_div_x-Obj_panel.GetComponent<LAFS_SliderSystem>().V_slider_pos_sv.x)>0.01f){
				isWait=false;
			}
			if(Mathf.Abs(V_div_y-Obj_panel.GetComponent<LAFS_SliderSystem>().V_slider_pos_sv.y)>0.01f){
				isWait=false;
			}
			V_timer++;
			if(V_timer>60){
				isWait=false;
			}
		}
	}
}
