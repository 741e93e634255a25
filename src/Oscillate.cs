/*
 * Moves the object back and forth along dir around its start position, one full cycle every time
 * seconds.
 */
using UnityEngine;

public class Oscillate : MonoBehaviour
{
	public Vector3 dir;
	
	public float time;
	
	private float currentTime;
	
	void Reinit()
	{
		currentTime = 0.0f;
	}
	
	private Vector3 initialPos; 
	// Use this for initialization
	void Start () 
	{
		initialPos = transform.position;
		
		Reinit();
	}
	
	// Update is called once per frame
	void Update () 
	{
		currentTime += Time.deltaTime;
		
		if (currentTime > time)
		{
			currentTime -= time;
		}
		
		// Cosine starts at 1, so the object begins at initialPos + dir and reaches initialPos -
		// dir at half the period.
		float f = Mathf.Cos((currentTime / time) * (2.0f*Mathf.PI));
		
		transform.position = initialPos + dir*f;
		
	}
}
