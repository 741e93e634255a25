/*
 * Fades mat's alpha from 0 to 1 over TimeAppear, holds it for TimeVisible, fades it to 0 over
 * TimeDisappear and then stops, timed by CustomTime.GetDeltaTime. Any renderer sharing mat sees
 * the change.
 */
using UnityEngine;

public class MatAppearAndDisappear : MonoBehaviour
{
	public Material mat;
	
	public float TimeAppear = 1.0f;
	public float TimeVisible = 3.0f;
	public float TimeDisappear = 1.0f;
	
	private float currentTime;

	public enum MatState
	{
		APPEARING,
		VISIBLE,
		DISAPPEARING,
		FINISH
	}
	private MatState matState;

	// Use this for initialization
	void Start () 
	{
		matState = MatState.APPEARING;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (matState == MatState.FINISH)
		{
			return;
		}
		
		currentTime += CustomTime.GetDeltaTime();
		
		switch(matState)
		{
			case MatState.APPEARING:
				
				mat.color = new Color(mat.color.r, mat.color.g, mat.color.b, Mathf.Clamp(currentTime / TimeAppear, 0.0f, 1.0f));
			
				// Clamp makes alpha exactly 1 once currentTime reaches TimeAppear, so the equality
				// ends the phase: TimeAppear 1 and currentTime 1.02 clamp to 1.
				if (mat.color.a == 1.0f)
				{
					matState = MatState.VISIBLE;
					// The timer restarts for each phase, so TimeVisible counts from the end of the
					// fade-in.
					currentTime = 0;
				}
			break;
			
			case MatState.VISIBLE:
				if (currentTime > TimeVisible)
				{
					matState = MatState.DISAPPEARING;
					currentTime = 0;
				}
			break;
			
			case MatState.DISAPPEARING:
				mat.color = new Color(mat.color.r, mat.color.g, mat.color.b, Mathf.Clamp(1.0f - (currentTime / TimeDisappear), 0.0f, 1.0f));
			
				if (mat.color.a == 0.0f)
				{
					matState = MatState.FINISH;
					currentTime = 0;
				}
			break;
		}
	}
}
