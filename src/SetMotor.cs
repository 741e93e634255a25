/*
 * On the first Update, turns on the motor of this object's HingeJoint2D with torqueMax and speed
 * and then removes itself. If there is no joint, it logs a message and removes itself. Because it
 * waits for Update, a joint added in another component's Awake or Start is already present.
 */
using UnityEngine;

public class SetMotor : MonoBehaviour {

	HingeJoint2D joint;
	bool initialized=false;

	public float torqueMax;
	public float speed;


	void Start () {
	
	}
	
	public void Initialize () {
		
		joint = GetComponent<HingeJoint2D> ();

		if(!joint)
		{
			Debug.Log("Cant Add Motor");
			Destroy(this);
			return;
		}

		joint.useMotor = true;

		JointMotor2D motor = new JointMotor2D();

		motor.maxMotorTorque = torqueMax;
		motor.motorSpeed = speed;

		joint.motor = motor;

		Destroy(this);
	}
	
	// Update is called once per frame
	void Update () {

		if(!initialized)
		{
			Initialize();
		}
	}
}
