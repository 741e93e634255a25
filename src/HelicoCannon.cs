/*
 * A trajectory cannon that also turns a wheel each frame: the wheel is reset to the cannon's start
 * rotation and turned by +CurrentRad, the opposite sense to the barrel's -CurrentRad.
 */
using UnityEngine;

public class HelicoCannon : TrajectoryCannon {

	public GameObject gameObjectWheel;
	
	protected override void Start()
	{
		base.Start();
	}

	protected override void Update () {
		base.Update();
		
		gameObjectWheel.transform.rotation = InitialQuat;
		
		gameObjectWheel.transform.Rotate(new Vector3(0,0,1),CurrentRad*Mathf.Rad2Deg);	
	}
}
