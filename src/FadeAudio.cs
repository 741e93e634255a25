/*
 * Ramps the attached AudioSource volume each frame, up at speedIn until it reaches volumeMax, or
 * down at speedOff until zero, then stops. SetFadeOut restarts the ramp downward from the current
 * volume.
 */
using UnityEngine;

public class FadeAudio : MonoBehaviour {

	public float volumeMax = 1.0f;

	public bool fadeIn;
	public float speedIn;

	public float speedOff;

	bool fadeComplete;

	// Use this for initialization
	void Start () {
		if(audio == null)
		{
			Debug.LogError("No Audio Component !");
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!fadeComplete)
		{
			if(fadeIn)
			{
				audio.volume = audio.volume + Time.deltaTime * speedIn;
				if(audio.volume >= volumeMax)
				{
					fadeComplete = true;
				}
			}else
			{
				audio.volume = audio.volume - Time.deltaTime * speedOff;
				if(audio.volume <= 0.0f)
				{
					fadeComplete = true;
				}
			}
		}
	}

	public void SetFadeOut()
	{
		fadeIn = false;
		fadeComplete = false;
	}
}
