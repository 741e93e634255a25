/*
 * Stretches the object to the width from CamUtils.GetWidth() and pins it to the camera's top,
 * centre or bottom edge in an orthographic view. Start does this once, and Update repeats it only
 * while onUpdatePosition is set.
 */
using UnityEngine;

public class FitInScreen : MonoBehaviour
{
	public bool stretchY = false;
	public enum alignVert
	{
		 TOP,
		 CENTER,
		 BOTTOM
	}
	public alignVert verticalAlign = alignVert.BOTTOM;
	
	public bool onUpdatePosition = false;
	
	// Use this for initialization
	void Start () {
		UpdatePosition();
	}
	
	void UpdatePosition()
	{
		float width = CamUtils.GetWidth();
		// CENTER ignores stretchY: the object fills the full view height, which is twice
		// orthographicSize, and sits on the camera's x and y.
		if (verticalAlign == alignVert.CENTER)
		{
			transform.localScale = new Vector3(width, Camera.main.orthographicSize*2.0f, 1.0f);
			transform.position = new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y, transform.position.z);
		}
		else if (stretchY == false)
		{
			// Keeps the current aspect: a 4 by 1 scale with width 8 becomes 8 by 2.
			transform.localScale = new Vector3(width, width*transform.localScale.y / (transform.localScale.x), transform.localScale.z);
		}
		else
		{
			transform.localScale = new Vector3(width, transform.localScale.y  / CamUtils.GetRatioScale(), transform.localScale.z);
		}
		
		if (verticalAlign == alignVert.BOTTOM)
		{
			// The view's bottom is camera y minus orthographicSize, and adding half the height
			// puts the object's lower edge on it.
			transform.position = new Vector3(Camera.main.transform.position.x, -Camera.main.orthographicSize + (transform.localScale.y/2.0f) + Camera.main.transform.position.y, transform.position.z);
		}
		else if (verticalAlign == alignVert.TOP)
		{
			transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.orthographicSize -(transform.localScale.y/2.0f) + Camera.main.transform.position.y, transform.position.z );	
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (onUpdatePosition)
		{
			UpdatePosition();
		}
	}
}
