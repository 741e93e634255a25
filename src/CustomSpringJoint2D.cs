/*
 * In Awake, adds a SpringJoint2D between this object and gameObjectAnchor, sets its rest length
 * from the current gap, and spawns a Brick_Spring visual that draws the joint. The anchor's own
 * rigidbody is used if present, else its parent's, else a fixed world point.
 */
using UnityEngine;

public class CustomSpringJoint2D : MonoBehaviour {
	
	public GameObject gameObjectAnchor=null;

	private GameObject springToIntantiate;

	public Vector2 anchorOffSet=Vector2.zero;
	public Vector2 connectedAnchorOffset=Vector2.zero;

	public float distanceRatio=1f;

	public float frequency=0.25f;
	public float dampingRatio=0.1f;

	protected virtual void Awake () {
		
		// This overrides any frequency set in the inspector, so every spring gets 5.
		frequency=5f;
		
		if(gameObjectAnchor == null)
		{
			Debug.Log("gameObjectAnchor is null for :" + gameObject.name);
			Destroy(this);
			return;
		}

		springToIntantiate = (GameObject) Resources.Load("Brick_Spring");

		SpringJoint2D springJoint = gameObject.AddComponent<SpringJoint2D>();
		springJoint.collideConnected=true;

		springJoint.frequency = frequency;
		springJoint.dampingRatio = dampingRatio;
		if(gameObjectAnchor.rigidbody2D!=null)
		{
			springJoint.connectedBody = gameObjectAnchor.rigidbody2D;			
		}
		else if(gameObjectAnchor.transform.parent!=null && gameObjectAnchor.transform.parent.gameObject.rigidbody2D!=null)
		{
			springJoint.connectedBody = gameObjectAnchor.transform.parent.gameObject.rigidbody2D;			
			connectedAnchorOffset += (Vector2) gameObjectAnchor.transform.localPosition;
		}

		if(springJoint.connectedBody != null)
		{
			springJoint.anchor = anchorOffSet;
			springJoint.connectedAnchor = connectedAnchorOffset;
			// The rest length is the current distance between the two attachment points times
			// distanceRatio; for example, points 2 units apart with a ratio of 0.5 give a rest
			// length of 1.
			springJoint.distance = (transform.TransformPoint(springJoint.anchor)-springJoint.connectedBody.transform.TransformPoint(springJoint.connectedAnchor)).magnitude*distanceRatio;
		}
		else
		{
			springJoint.connectedAnchor = (Vector2)gameObjectAnchor.transform.position + connectedAnchorOffset;
			springJoint.anchor = anchorOffSet;
			springJoint.distance = ((Vector2) transform.TransformPoint(springJoint.anchor)-springJoint.connectedAnchor).magnitude*distanceRatio;
		}

		// The visual receives the joint and the anchor object, and it destroys itself once either
		// one is gone.
		GameObject tmpSpring=(GameObject)Instantiate(springToIntantiate);
		tmpSpring.GetComponent<SpringJointVisual>().SetSpringJoint(springJoint);
		tmpSpring.GetComponent<SpringJointVisual>().SetGameObjectAnchor(gameObjectAnchor);
	}

	void Update () {

	}
}
