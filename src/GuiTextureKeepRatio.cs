/*
 * Keeps a GUITexture's on-screen shape equal to its texture's width/height ratio by holding the x
 * or the y scale fixed. The ratio is read once in Start, and Update reapplies it only when
 * m_bFrameUpdate is set.
 */
using UnityEngine;

public class GuiTextureKeepRatio : MonoBehaviour
{
	public bool m_bKeepWidth = false;
	public bool m_bFrameUpdate = false;
	private float m_fRatio;
	
	// Use this for initialization
	void Start () 
	{
		m_fRatio = (float)guiTexture.texture.width/(float)guiTexture.texture.height;
		ApplyScale();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (m_bFrameUpdate)
		{
			ApplyScale();
		}
	}
	
	void ApplyScale()
	{
		if (m_bKeepWidth)
		{
			// Scale is in screen fractions, so screen aspect enters: ratio 2 on a 16:9 screen with
			// x 0.5 gives y 0.5/2*1.78, about 0.44.
			transform.localScale = new Vector3(transform.localScale.x, 
											   transform.localScale.x / m_fRatio * ((float)Screen.width/(float)Screen.height),
											   1.0f); 
		}
		else
		{
			transform.localScale = new Vector3(transform.localScale.y * m_fRatio * ((float)Screen.height/(float)Screen.width),
											   transform.localScale.y, 
											   1.0f); 
		}
	}	
}
