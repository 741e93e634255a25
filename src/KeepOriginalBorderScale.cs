/*
 * At Start, and only when keepHeight is set, divides each border's x scale by the parent's x scale
 * so the parent's stretch does not widen it. Each border is then reset to the parent's origin and
 * shifted along x.
 */
using UnityEngine;

public class KeepOriginalBorderScale : MonoBehaviour
{
	public GameObject borderLeft;
	public GameObject borderRight;
	public GameObject center;
	
	public bool keepHeight;
	// Use this for initialization
	void Start () {
		
		if (keepHeight)
		{
			// borderLeft, borderRight and center must all be assigned when keepHeight is set,
			// since each is read here.
			borderLeft.transform.localScale = new Vector3(borderLeft.transform.localScale.x / transform.localScale.x,
			                                              borderLeft.transform.localScale.y,borderLeft.transform.localScale.z);
			
			borderLeft.transform.localPosition = new Vector3(0,0,0);
			
			// Translate defaults to Space.Self, so the shift is along the border's own axes.
			borderLeft.transform.Translate(-transform.localScale.x*borderLeft.transform.localScale.y*center.transform.localScale.x - borderLeft.transform.localScale.y/2.0f,0,0);
			
			borderRight.transform.localScale = new Vector3(borderRight.transform.localScale.x / transform.localScale.x,
			                                               borderRight.transform.localScale.y,borderRight.transform.localScale.z);
			
			borderRight.transform.localPosition = new Vector3(0,0,0);
			
			borderRight.transform.Translate(-transform.localScale.x*borderRight.transform.localScale.y*center.transform.localScale.x - borderRight.transform.localScale.y/2.0f,0,0);
		}
	}
}
