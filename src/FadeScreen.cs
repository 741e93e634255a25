/*
 * Moves the alpha of the renderer material, or else of the GUITexture, from m_AlphaStart toward
 * m_AlphaGoal at m_Speed per second of CustomTime, clamping at the goal. The collider is enabled
 * while fading and disabled when a downward fade ends or the final alpha is under 0.1. Callers
 * poll isFinished, and autoDelete destroys the object once done.
 */
using UnityEngine;

public class FadeScreen : MonoBehaviour {

	public bool autoDelete;

	public float m_AlphaGoal;
	public float m_AlphaStart;

	public float m_Speed = 0.25f;
	private bool m_bFadeFinished;
	
	// Use this for initialization
	void Start () {
		ReInit();
	}

	/// <summary>
	/// Restarts fading from the current alpha toward a new goal.
	/// </summary>
	public void SetAlphaGoal(float _val)
	{
		if(collider != null)
		{
			collider.enabled = true;
		}
		m_AlphaGoal = _val;
		m_bFadeFinished = false;
	}
	public void ReInit()
	{

		if(collider != null)
		{
			collider.enabled = true;
		}
		m_bFadeFinished = false;

		Color col = GetColor();
		col.a = m_AlphaStart;
		SetColor(col);
	}

	void SetColor(Color col)
	{
		if( renderer )
		{
			renderer.material.color = col;
		}
		else if( guiTexture )
		{
			guiTexture.color = col;
		}
	}
	
	Color GetColor()
	{
		if( renderer )
		{
			return renderer.material.color;
		}
		else if( guiTexture )
		{
			return guiTexture.color;
		}
		else
		{
			// With neither a renderer nor a GUITexture, SetColor does nothing, so the fade just
			// runs its course on this value.
			return Color.green;
		}
	}

	void SetFinished()
	{
		m_bFadeFinished = true;
		if(GetColor().a < 0.1f && collider != null)
		{
			collider.enabled = false;
		}
	}

	// Update is called once per frame
	void Update () {
		if(!m_bFadeFinished)
		{
			Color col = GetColor();
			// From 0 toward 1 at speed 0.25, the fade takes four seconds.
			if(col.a < m_AlphaGoal)
			{
				col.a += CustomTime.GetDeltaTime() * m_Speed;
				if(col.a > m_AlphaGoal)
				{
					col.a = m_AlphaGoal;
					SetFinished();
				}
			}else if(col.a > m_AlphaGoal)
			{
				col.a -= CustomTime.GetDeltaTime() * m_Speed;
				if(col.a < m_AlphaGoal)
				{
					col.a = m_AlphaGoal;
					SetFinished();

					if(collider != null)
					{
						collider.enabled = false;
					}
				}
			}else
			{
				// Already at the goal, so the fade finishes this frame.
				SetFinished();
			}
			
			SetColor(col);
		}

		if(autoDelete && isFinished())
		{
			Destroy(gameObject);
		}
	}

	public bool isFinished()
	{
		return m_bFadeFinished;
	}
}
