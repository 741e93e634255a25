/*
 * Keeps a target marker under the mouse in world space, sized to a tenth of the camera height.
 */
using UnityEngine;

public class TargetMgr : MonoBehaviour {

	private const float 		ratioSize = 0.1f;
	private const float			stickSpeed = 0.75f;
	
	private Vector3				lastPosMouse;
	
	// Use this for initialization
	void Start () {
		transform.localScale = new Vector3(CamUtils.GetHeight() * ratioSize, CamUtils.GetHeight() * ratioSize, 1);
	}
	
	public Vector3		GetScreenPos() {
		return Camera.main.WorldToScreenPoint(transform.position);	
	}
	
	// Update is called once per frame
	void Update () {
		if (lastPosMouse != Input.mousePosition) {
			// Depth is the camera's negated z, so the point lands at world z = 0. The marker then
			// keeps its own z.
			Vector3 posMouse = new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.gameObject.transform.position.z);
			posMouse = Camera.main.ScreenToWorldPoint(posMouse);
			posMouse.z = transform.position.z;
			transform.position = posMouse;
			lastPosMouse = Input.mousePosition;
		}
	}	
}
