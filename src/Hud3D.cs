/*
 * Each frame places the object at an offset from the camera centre given by the x and y fractions,
 * and scales it square to CamUtils.GetCameraWidth() times scaleScreenFactor.
 */
using UnityEngine;

public class Hud3D : MonoBehaviour
{
	public float x = 0.5f;
	public float y = 0.5f;
	public float scaleScreenFactor = 0.5f;
	
	// Use this for initialization
	void Start () {
		UpdatePosition();
		UpdateScale();
	}
	
	void UpdatePosition()
	{
		Vector3 vec = Camera.main.transform.position;
		// orthographicSize is half the view height, so y 0.5 places the object a quarter of the
		// view height above centre.
		vec.y += Camera.main.orthographicSize * y;
		
		vec.x += CamUtils.GetCameraWidth() * x;
		vec.z = transform.position.z;
		transform.position = vec;
	}
	
	void UpdateScale()
	{
		transform.localScale = new Vector3(CamUtils.GetCameraWidth()*scaleScreenFactor, CamUtils.GetCameraWidth() *scaleScreenFactor,1.0f);
		
	}
	
	// Update is called once per frame
	void Update () {
		UpdatePosition();
		UpdateScale();
	}
}
