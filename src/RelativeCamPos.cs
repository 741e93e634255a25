/*
 * At Start, places and scales the object from a view corner in units of the camera height or
 * width. Only BOTTOM_LEFT has a case, and any other mRefPos leaves the transform as it is.
 */
using UnityEngine;

public class RelativeCamPos : MonoBehaviour
{
	public enum refPos
	{
		TOP,
		TOP_RIGHT,
		RIGHT,
		BOTTOM_RIGHT,
		BOTTOM,
		BOTTOM_LEFT,
		LEFT,
		TOP_LEFT
	}
	
	public refPos mRefPos;
	public Vector3 mPos;
	public Vector3 mScale;
	
	public bool basedOnHeight = true;
	
	#region GetReferenceSize
	float GetReferenceSize()
	{
        if (basedOnHeight)
        {
            return CamUtils.GetHeight();
        }
        else
        {
            return CamUtils.GetWidth();
        }
	}
	#endregion
	
	// Use this for initialization
	void Start () 
	{
		switch(mRefPos)
		{
		case refPos.BOTTOM_LEFT:
			// Offsets are fractions of the reference size: mPos.x 0.1 with a reference size of 10
			// puts the object 1 unit right of the left edge.
			transform.position = new Vector3(CamUtils.GetLeftViewPos() + mPos.x * GetReferenceSize(), CamUtils.GetBottomViewPos() + mPos.y * GetReferenceSize(), transform.position.z);
			transform.localScale = new Vector3(GetReferenceSize()*mScale.x, GetReferenceSize()*mScale.y ,1.0f);
			break;
		}
	}
}
