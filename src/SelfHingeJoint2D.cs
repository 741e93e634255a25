/*
 * At start, adds a HingeJoint2D pinned at the object's world position, so the object can only
 * rotate about that point.
 */
using UnityEngine;

public class SelfHingeJoint2D : MonoBehaviour {

	// Use this for initialization

	void Start () {

		HingeJoint2D HJ = gameObject.AddComponent<HingeJoint2D>();
		HJ.collideConnected=true;
		HJ.connectedAnchor = transform.position;
	}
}
