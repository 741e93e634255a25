/*
 * At Start, scales the main camera's orthographic size by 0.563 over the aspect, so visible width
 * no longer depends on screen shape.
 */
using UnityEngine;

public class CamConstantWidth : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
		Camera.main.orthographicSize = Camera.main.orthographicSize/((float)Screen.width/(float)Screen.height/(0.563f));
	}
}
