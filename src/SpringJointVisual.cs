/*
 * Draws a SpringJoint2D as a stretched bar between its two attachment points and tints it redder
 * the further the spring is stretched beyond its rest length. It destroys itself once the joint,
 * the joint's object or the anchor is gone.
 */
using UnityEngine;

public class SpringJointVisual : MonoBehaviour {
	
	private SpringJoint2D joint=null;

	VertexColorMgr vertexColorMgr;
	
	GameObject gameObjectAnchor;
	
	float initialScaleY;
	
	// Use this for initialization
	void Start () {

		initialScaleY = transform.localScale.y;

		vertexColorMgr = GetComponent<VertexColorMgr>();	
		if(vertexColorMgr == null)
		{
			Debug.LogError("Vertex Color Mgr is Null");
		}
	}


	public void SetSpringJoint(SpringJoint2D _joint)
	{
		joint = _joint;
	}
	
	public void SetGameObjectAnchor(GameObject obj)
	{
		gameObjectAnchor = obj;
	}


	// Update is called once per frame
	void Update () {
		if(joint == null || joint.gameObject == null || gameObjectAnchor == null)
		{
			Destroy(gameObject);
			return;
		}
		Vector2 pointA,pointB;

		// Without a connected body, connectedAnchor is already in world space; otherwise it is
		// converted from the body's local space.
		if(joint.connectedBody==null)
		{
			pointB = joint.connectedAnchor;
		}
		else
		{
			pointB = joint.connectedBody.transform.TransformPoint(joint.connectedAnchor);
		}
		pointA = joint.gameObject.transform.TransformPoint(joint.anchor);

		Vector3 middle = (Vector3)(pointB+pointA)/2 ;
		middle.z = transform.position.z;
		transform.position = middle;

		// The bar is centred on the midpoint, turned to lie along the segment, and scaled in x to
		// the segment length, so the sprite spans exactly from A to B.
		transform.rotation = Quaternion.LookRotation(pointB-pointA,Vector3.left);
		transform.Rotate(transform.up,90,Space.World);
		float distancePoint = (pointB-pointA).magnitude;
		transform.localScale = new Vector3(distancePoint,0.25f,transform.localScale.z);
		ManageColor(distancePoint);
	}
	
	private void ManageColor(float dist)
	{
		
		// Saturation is (rest length / current length)^4, clamped to the range 0 to 1; for
		// example, rest 1 and current 2 give 0.0625, which is nearly pure red, while any length at
		// or below rest gives white.
		float sat = Mathf.Clamp( ((joint.distance*joint.distance*joint.distance*joint.distance) / (dist*dist*dist*dist)) ,0,1);

		Color newColor = new Color(1,sat,sat);
		
		vertexColorMgr.SetColor(newColor);		
	}
	
}
