/*
 * Makes the base bottom wall a TriggerEnd trigger and drops it one thickness lower.
 */
using UnityEngine;

public class WallsTrigger : Walls
{
	protected override void Start()
	{
		base.Start();
		mBottomLimit.AddComponent<TriggerEnd>();
		mBottomLimit.collider2D.isTrigger = true;
		mBottomLimit.transform.Translate(new Vector3(0f, -mBottomLimit.transform.localScale.y, 0f));
	}

	private void Update()
	{
	}
}
