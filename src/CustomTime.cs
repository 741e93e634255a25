/*
 * Measures frame time from realtimeSinceStartup, which ignores Time.timeScale. GetDeltaTime falls
 * back to Time.deltaTime until an instance starts and after it is destroyed. The values are static
 * and shared.
 */
using UnityEngine;

public class CustomTime : MonoBehaviour {

    private static float deltaTime;

    private static float previousTime = 0;
	

	private static bool initialized;

	// Use this for initialization
	void Start () {
        previousTime = Time.realtimeSinceStartup;
		initialized = true;
	}

	void OnDestroy()
	{
		initialized = false;
	}

	public static float GetDeltaTime()
	{
		if(initialized)
		{
			return deltaTime;
		}else
		{
			return Time.deltaTime;
		}
	}
	
	// Update is called once per frame
	void Update () {
        deltaTime = Time.realtimeSinceStartup - previousTime;
        previousTime = Time.realtimeSinceStartup;
	}
}
