/*
 * While ShakeEnable is set, pulses x scale by a cosine of amplitude 0.1 times amplitude and keeps
 * y proportional to x.
 */
using UnityEngine;

public class Shake : MonoBehaviour
{
	public float speed = 0.3f;
	public float amplitude = 1.0f;
	public float time;
	
	private Vector3 initialScale;
	
    public bool ShakeEnable = false;

	void Awake ()
	{
		initialScale = transform.localScale;
	}
	
	void ShakeMgt()
	{
		float x = initialScale.x + (Mathf.Cos(time)*0.1f*amplitude);
		// Keeps the starting x:y ratio: an initial 2 by 1 with x 2.1 gives y 1.05.
		float y = (x*initialScale.y) / initialScale.x;
		
		transform.localScale = new Vector3(x, y , initialScale.z);
		
		time += CustomTime.GetDeltaTime() *10.0f * speed;
	}
	
	void Update ()
	{
		if (IsShakeEnable())
		{
			ShakeMgt();
		}
	}
    public void SetShakeEnable(bool b)
    {
        ShakeEnable = b;
		
		// Either setting restores the initial scale, while time keeps its value, so a resumed
		// shake continues its phase.
		transform.localScale = initialScale;
    }
    public bool IsShakeEnable()
    {
        return ShakeEnable;
    }
}
