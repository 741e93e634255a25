/*
 * Grows from zero to the starting scale, waits WaitTimeBeforeDisappear seconds, then shrinks back
 * to zero, using LinearScale's stepping for both moves. ReInit restores the target, the zero size
 * and the wait so the cycle can run again.
 */
using UnityEngine;

public class ScaleAppearAndDisappear : LinearScale
{
    private bool isAppear;
	private bool isDisappear;
	
	public float WaitTimeBeforeDisappear;
	private float initialWaitTimeBeforeDisappear;
	
	private Vector3 vecInitial;
	
	// Use this for initialization
	protected override void Start () {
		// Captured before the scale is zeroed below, so ReInit can restore the target.
		vecInitial = transform.localScale;
		initialWaitTimeBeforeDisappear = WaitTimeBeforeDisappear;
		base.Start();
		
		SetEndSize(transform.localScale);
		transform.localScale = new Vector3(0,0,0);
		
		isAppear = true;
		isDisappear = false;
	}
	
	void StartDisappear()
	{
		isDisappear = true;
		SetEndSize(new Vector3(0,0,0));
		base.ReInit();
	}
	
	// Update is called once per frame
	override protected void Update () {
		base.Update();
		
		// Once isDisappear is set this block no longer runs, so the shrink continues alone and
		// ends at zero.
		if (isAppear && isScaleFinished() && isDisappear == false)
		{
			if (WaitTimeBeforeDisappear <= 0)
			{
				StartDisappear();
			}
			else 
			{
				WaitTimeBeforeDisappear -= Time.deltaTime;
			}
		}
	}
	
	protected override void ReInit()
	{
		SetEndSize(vecInitial);
		transform.localScale = new Vector3(0,0,0);
		WaitTimeBeforeDisappear = initialWaitTimeBeforeDisappear;
		base.ReInit();
		
		isAppear = true;
		isDisappear = false;
	}
}
