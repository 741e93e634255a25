/*
 * HUD shot counter. On Start it is placed near the left edge, halfway up the view, and sized from
 * the camera height, then filled from LevelManager's projectile count. SetNbProjectiles updates
 * the label and lights the first nb shot icons.
 */
using UnityEngine;

public class ProjectilesHUD : MonoBehaviour {
	
	public TextMesh TextProjectiles;
	public GameObject[] shotIcon;
	public Material shotOn;
	public Material shotOff;
	
	int nbProjectiles = 0;
	
	
	void Start () {
		// x is the left edge plus 0.115 of the view height, and y is the bottom plus half the view
		// height. Each scale axis is 4% of the camera height.
		transform.position = new Vector3(CamUtils.GetLeftViewPos() + CamUtils.GetHeight() * 0.115f, CamUtils.GetBottomViewPos() + CamUtils.GetHeight() * 0.5f, -2.5f);
        transform.localScale = new Vector3(CamUtils.GetCameraHeight() * 0.04f, CamUtils.GetCameraHeight() * 0.04f, 1);

        SetNbProjectiles(LevelManager.GetInstance().GetNbProjectiles());
	}
	
	public void SetNbProjectiles(int nb)
	{
		nbProjectiles = nb;
		SetText(nb.ToString());
		UpdateVisualShot();
	}
	
	private void SetText (string _str)
	{
		TextProjectiles.text = _str;
	}
	
	void UpdateVisualShot()
	{
		for(int i = 0; i < shotIcon.Length; i++)
		{
			// Example: nb 3 with 5 icons gives icons 0–2 shotOn and 3–4 shotOff. Any nb at or
			// above the icon count lights them all.
			if(nbProjectiles > i)
			{
				shotIcon[i].renderer.material = shotOn;
			}
			else
			{
				shotIcon[i].renderer.material = shotOff;
			}
		}
	}
	
}
