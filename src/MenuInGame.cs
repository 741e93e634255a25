/*
 * Toggles a popup loaded from Resources by name. Clicks arrive either from the level-select
 * raycast or from this object's own GUITexture hit test when manageClic is set.
 */
using UnityEngine;

public class MenuInGame : MonoBehaviour
{
	public string stringPopUpToInstantiate;
	
	public bool manageClic;

	/// <summary>
	/// Static, so one popup is shared by every instance; the last instance to start replaces it,
	/// and isVisible reports that one.
	/// </summary>
	static PopUp popUp;

    #region MONOBEHAVIOR_FUNCTIONS

    void Start ()
	{
		GameObject go = (GameObject)Instantiate(Resources.Load(stringPopUpToInstantiate));
		popUp = go.GetComponent<PopUp>();
	}
	
    public static bool isVisible ()
	{
        if (popUp == null)
            return false;

		return popUp.IsVisible();
	}
			
	public void OnClick ()
	{
		ButtonMgr.GetInstance().PlaySound();
		
		// A click on a visible popup closes all popups rather than only this one.
		if (popUp.IsVisible())
		{
			popUp.CloseAllPopUp();
		}
		else
		{
			popUp.StartAppear();
		}
	}
	
	void Update ()
	{
		if (!manageClic || guiTexture == null)
			return;
			
		if (Input.GetMouseButtonUp(0))
		{
			if (guiTexture.HitTest(Input.mousePosition))
			{
				OnClick();
			}
		}
    }

    #endregion
}
