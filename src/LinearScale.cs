/*
 * After an optional TimeToWait delay, grows or shrinks the scale by speed units per second on all
 * axes until x reaches scaleEnd.x, then sets isFinished. Only x is compared, so y and z take
 * scaleEnd's values only when the last step overshoots and snaps.
 */
using UnityEngine;

public class LinearScale : MonoBehaviour
{
    /// <summary>
    /// Stays zero until SetEndSize is called.
    /// </summary>
    private Vector3 scaleEnd;

    private bool isFinished;
	
	private float speed = 1.0f;
	
	public float TimeToWait; // s
	
	public void SetSpeed(float _speed)
	{
		speed = _speed;
	}
	
	public void SetEndSize(Vector3 vec)
	{
		scaleEnd = vec;
	}
	
	public void SetTimeToWait(float sec)
	{
		TimeToWait = sec;
	}
	
	// Use this for initialization
	protected virtual void Start () 
	{
		isFinished = false;
	}
	
	/// <summary>
	/// Clears the delay as well as the finish flag, so a restart moves on the next frame.
	/// </summary>
	protected virtual void ReInit()
	{
		TimeToWait = 0.0f;
		isFinished = false;
	}
	
	public bool isScaleFinished()
	{
        return isFinished;
	}
	
	// Update is called once per frame
	protected virtual void Update () {
        if (isFinished)
        {
            return;
        }
		
		if (TimeToWait > 0)
		{
			TimeToWait -= Time.deltaTime;
		} 
        else if (gameObject.transform.localScale.x < scaleEnd.x)
        {
            // Overshoot snaps to scaleEnd: from 0.9 toward 1.0 with a 0.2 step, x would reach 1.1
            // and is set to scaleEnd instead.
            gameObject.transform.localScale += new Vector3(Time.deltaTime * speed, Time.deltaTime * speed, Time.deltaTime * speed);

            if (transform.localScale.x > scaleEnd.x)
            {
                transform.localScale = scaleEnd;
            }
        }
        else if (gameObject.transform.localScale.x > scaleEnd.x)
        {
            gameObject.transform.localScale -= new Vector3(Time.deltaTime * speed, Time.deltaTime * speed, Time.deltaTime * speed);

            if (transform.localScale.x < scaleEnd.x)
            {
                transform.localScale = scaleEnd;
            }
        }
        else
        {
            // Reached only when x equals scaleEnd.x exactly, which the snap gives on the next
            // frame.
            isFinished = true;
        }
	}
}
