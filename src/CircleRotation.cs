/*
 * Spins the object about its Z axis by RotationSpeed degrees each physics step, but only while
 * ButtonPlay reports playback or ButtonRec's state is false.
 */
using UnityEngine;

public class CircleRotation : MonoBehaviour {

	public float RotationSpeed;
	public bool Clockwise;
	public bool Enable;

	// Use this for initialization
	void Start () {
		Enable = false;
		if (Clockwise) {
			RotationSpeed *= -1;
		}
	}
	
	// Update is called once per frame
	void FixedUpdate () {

		if ((!GameObject.Find("ButtonPlay").GetComponent<BPlay>().pl) && (GameObject.Find("ButtonRec").GetComponent<ButtonPressScript>().state)){
		Enable = false;
		} else {
		Enable = true;	
		}

		if(Enable){
			transform.Rotate (new Vector3 (0, 0, RotationSpeed));
		}
	    
	}
}
