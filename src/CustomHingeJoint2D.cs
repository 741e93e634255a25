/*
 * In Awake, unless disabled, adds a HingeJoint2D that links this object to gameObjectAnchor, using
 * its rigidbody when it has one and otherwise pinning to its world position.
 */
using UnityEngine;

public class CustomHingeJoint2D : MonoBehaviour {
	
	public GameObject gameObjectAnchor=null;

	public Vector3 anchorOffSet;
	public bool enable = true;

	void Awake () {

		if( enable == false )
		{
			return;
		}

		if(gameObjectAnchor == null)
		{
			Debug.Log("gameObjectAnchor is null for : " + gameObject.name);
			Destroy(this);
			return;
		}

		HingeJoint2D connectedHingeJoint = gameObject.AddComponent<HingeJoint2D>();

		connectedHingeJoint.collideConnected=true;

		if(gameObjectAnchor.rigidbody2D)
		{
			connectedHingeJoint.connectedBody = gameObjectAnchor.rigidbody2D;
		}
		
		// With no connected body, connectedAnchor is taken in world space, and the local anchor is
		// the anchor object's position converted into this object's space plus the offset.
		if(connectedHingeJoint.connectedBody == null)
		{
			connectedHingeJoint.connectedAnchor = gameObjectAnchor.transform.position;
			connectedHingeJoint.anchor = transform.InverseTransformPoint(gameObjectAnchor.transform.position) + anchorOffSet;			
		}
		else
		{
			// With a connected body, the offset alone is used as the local anchor, and the
			// connected anchor keeps its default.
			connectedHingeJoint.anchor = anchorOffSet;
		}
		
	}
}
