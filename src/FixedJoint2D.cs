/*
 * Joins this object to gameObjectAnchor almost rigidly, using a HingeJoint2D pivoted at the
 * midpoint between them whose angle limits are only ±0.1°.
 */
using UnityEngine;

public class FixedJoint2D : MonoBehaviour {
	
	public GameObject gameObjectAnchor=null;

	void Awake () {
		
		if(gameObjectAnchor == null)
		{
			Debug.LogError("gameObjectAnchor is null");
			Destroy(this);
			return;
		}

		HingeJoint2D HJ = gameObject.AddComponent<HingeJoint2D>();
		// The two joined bodies do not collide with each other.
		HJ.collideConnected=false;

		if(gameObjectAnchor.rigidbody2D)
		{
			HJ.connectedBody = gameObjectAnchor.rigidbody2D;
		}
		
		Vector3 middlePos = (transform.position + gameObjectAnchor.transform.position)/2;
		// With a connected body, both anchors are the same midpoint expressed in each object's
		// local space; without one, connectedAnchor is that midpoint in world space.
		if(HJ.connectedBody != null)
		{
			HJ.anchor = transform.InverseTransformPoint(middlePos);
			HJ.connectedAnchor = gameObjectAnchor.transform.InverseTransformPoint(middlePos);
		}
		else
		{			
			HJ.connectedAnchor = (gameObjectAnchor.transform.position + transform.position)/2;
			HJ.anchor = transform.InverseTransformPoint((gameObjectAnchor.transform.position + transform.position)/2);
		}

		HJ.useLimits=true;
		JointAngleLimits2D myLimits = new JointAngleLimits2D();

		myLimits.min=-0.1f;
		myLimits.max=0.1f;
		HJ.limits = myLimits;
	}
}
