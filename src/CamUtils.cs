/*
 * Static helpers for the main orthographic camera's view. Heights derive from orthographicSize,
 * which is half the height; widths multiply it by the pixel aspect of the camera's viewport rect.
 * Edges offset the camera position by half of each. For example, size 5 and ratio 0.5 give a width
 * of 5 and a left edge at x minus 2.5.
 */
using UnityEngine;

public class CamUtils{

	public static float GetRatio()
	{
		return ((float)Screen.width * Camera.main.rect.width) / ((float)Screen.height *Camera.main.rect.height);
	}


	/// <summary>
	/// Uses the full screen rather than the viewport, with the same 0.563 divisor as
	/// CamConstantWidth.
	/// </summary>
	public static float GetRatioScale()
	{
		return ((float)Screen.width/(float)Screen.height/(0.563f));
	}
	
	/// <summary>
	/// Half-width, the counterpart of GetCameraHeight.
	/// </summary>
	public static float GetCameraWidth()
	{
		return (Camera.main.orthographicSize * GetRatio());
	}

	public static float GetWidth()
	{
		return (Camera.main.orthographicSize * GetRatio() * 2.0f);
	}
	
	public static float GetTopViewPos()
	{
		return Camera.main.transform.position.y + GetHeight() / 2.0f;
	}
	
	public static float GetBottomViewPos()
	{
		return Camera.main.transform.position.y - GetHeight() / 2.0f;
	}
	
	public static float GetLeftViewPos()
	{
		return Camera.main.transform.position.x - GetWidth() / 2.0f;
	}
	
	public static float GetRightViewPos()
	{
		return Camera.main.transform.position.x + GetWidth() / 2.0f;;
	}
	
	public static float GetCameraHeight()
	{
		return (Camera.main.orthographicSize);
	}
	
	public static float GetHeight()
	{
		return (Camera.main.orthographicSize * 2.0f);
	}
}
