/*
 * Grows the object from zero up to the scale it had at Start.
 */
using UnityEngine;

public class ScaleAppearing : LinearScale
{
	// Use this for initialization
	protected override void Start () {
		base.Start();
		
		SetEndSize(transform.localScale);
		transform.localScale = new Vector3(0,0,0);
	}
}
