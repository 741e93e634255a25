using UnityEngine;

public class RotateCycle : MonoBehaviour
{
	public Vector3 vector = new Vector3(0,1,0);
	public float angle;
	
	public float time;
	private float currentTime;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// time 0 rotates continuously at angle degrees per second; otherwise it steps angle
		// degrees every time seconds.
		if (time == 0)
		{
			transform.Rotate(vector, angle * Time.deltaTime, Space.Self);
			return;
		}
		
		currentTime += Time.deltaTime;
		
		if (currentTime > time)
		{
			currentTime -= time;
			transform.Rotate(vector, angle, Space.Self);
		}
	}
}
