/*
 * Slides a full-width panel up from two camera heights below the view to the camera's centre, then
 * slides it back down and destroys it when dismissed. Its scale is set from the camera width, and
 * an optional HorizSpin is kept at the same height through SetPosition.
 */
using UnityEngine;

public class FullWidthSpin : MonoBehaviour {

	protected bool isAppearing=false;
	protected bool isDisapearing=false;
	
	float timeSwitchAppear=0;

	private const float INITIAL_CAM_WIDTH=7.319f;

	public HorizSpin spin=null;

	protected float finalPosY;

	public virtual void Start () {

		isAppearing=true;
		timeSwitchAppear=0;

		// The start point is two camera heights below the camera centre, which puts the panel
		// fully off screen.
		Vector3 originPos = new Vector3(Camera.main.transform.position.x, 
		                                Camera.main.transform.position.y - 2*CamUtils.GetCameraHeight() ,
		                                transform.position.z);

		SetPosition(originPos);

		float camWidth = CamUtils.GetCameraWidth();

		// The scale is relative to a reference width of 7.319; for example, a camera width of
		// 14.638 gives a scale of 2.
		transform.localScale = new Vector3(camWidth/INITIAL_CAM_WIDTH,camWidth/INITIAL_CAM_WIDTH,1f);

		finalPosY = Camera.main.transform.position.y;
	}

	public virtual void SetPosition(Vector3 pos)
	{
		transform.position = pos;

		if(spin!=null)
		{
			spin.SetPosition( new Vector3(spin.gameObject.transform.position.x , pos.y , spin.gameObject.transform.position.z ));
		}
	}

	public virtual void Dismiss()
	{
		// Dismiss is ignored while the panel is still appearing.
		if(isAppearing) { return; }

		ButtonMgr.GetInstance().PlaySound();		
		timeSwitchAppear=0;
		isDisapearing = true;
		
		if(spin!=null)
		{
			spin.Dismiss();
		}
	}

	public virtual void Update()
	{
		if(isAppearing)
		{
			// t grows by 0.5 per second, so SmoothStep reaches the target within about 2 s.
			// Because its start value is the current position, the easing compounds from frame to
			// frame.
			timeSwitchAppear+=Time.deltaTime*0.5f;
			if(transform.position.y < finalPosY)
			{
				SetPosition( new Vector3(transform.position.x,Mathf.SmoothStep(transform.position.y,finalPosY,timeSwitchAppear),transform.position.z));
			}
			else
			{
				isAppearing=false;
			}
		}
		else if(isDisapearing)
		{
			timeSwitchAppear+=Time.deltaTime*0.5f;
			// The 0.05 margin lets the panel be destroyed just before it exactly reaches the
			// off-screen point.
			if(transform.position.y > Camera.main.transform.position.y - 2*CamUtils.GetCameraHeight() + 0.05f)
			{
				SetPosition( new Vector3(transform.position.x,Mathf.SmoothStep(transform.position.y,Camera.main.transform.position.y - 2*CamUtils.GetCameraHeight() ,timeSwitchAppear),transform.position.z));
			}
			else
			{
				Destroy(gameObject);
			}
		}
	}
}
