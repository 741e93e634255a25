using UnityEngine;

public class WaitBeforeAnim : MonoBehaviour
{
	public float waitTime;
	// Use this for initialization
	void Start ()
	{
		bPlay = false;
	}
	
	private bool bPlay;
	
	// Update is called once per frame
	void Update ()
	{
		if (waitTime > 0)
		{
			waitTime -= Time.deltaTime;
		}
		
		// bPlay ensures the animation starts only once, when waitTime reaches zero.
		if (waitTime <= 0.0f && bPlay == false)
		{
			bPlay = true;
			animation.Play();
		}
	}
}
