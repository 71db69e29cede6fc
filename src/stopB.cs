/*
 * Component with empty Start and Update that does nothing.
 */
using UnityEngine;

public class stopB : MonoBehaviour 
{	
	void Start (){}	

	void  Update (){}
}
