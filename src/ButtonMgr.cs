/*
 * Singleton that survives scene loads and routes menu input to ButtonNav buttons through the
 * current ButtonMgrData, which holds buttons sorted by id, the highlight and the listeners.
 * Callers step the highlight forward or back with wraparound, and a press or mouse click raises
 * the listener event. Push and Pop swap in separate data for a nested screen, up to two levels
 * deep.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonMgr : MonoBehaviour {

	/// <summary>
	/// prevData and prev2Data form a two-deep stack beneath data; prev2Data is set only while
	/// prevData is.
	/// </summary>
	private ButtonMgrData prevData;
	private ButtonMgrData prev2Data;
	private ButtonMgrData data = new ButtonMgrData();

	private static ButtonMgr buttonMgr = null;

	/// <summary>
	/// Each level load empties the current data and forgets the saved levels.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
		Debug.Log("RENITI");
		Reinit();
	}

	void Reinit()
	{
		data.Clear();

		prevData = null;
		prev2Data = null;
	}

	private ButtonMgrData GetData()
	{
		return data;
	}

	public static void PushButtonMgr()
	{
		PushButtonMgr(null);
	}

	/// <summary>
	/// Moves the current data one level down and installs _data, or a new empty ButtonMgrData when
	/// _data is null. With both levels already in use, it logs an error and changes nothing.
	/// </summary>
	public static void PushButtonMgr(ButtonMgrData _data)
	{
		Debug.Log("Push Button Mgr");

		if(GetInstance().prevData == null)
		{
			GetInstance().prevData = GetInstance().data;

			if(_data == null)
			{
				GetInstance().data = new ButtonMgrData();
			}else
			{
				GetInstance().data = _data;
			}

		}else if(GetInstance().prev2Data == null)
		{
			GetInstance().prev2Data = GetInstance().prevData;
			GetInstance().prevData = GetInstance().data;

			if(_data == null)
			{
				GetInstance().data = new ButtonMgrData();
			}else
			{
				GetInstance().data = _data;
			}

		}else
		{
			Debug.LogError("Alread 2x Push in ButtonMgr");
		}
	}

	/// <summary>
	/// Returns the data that was current and restores the one beneath it. With nothing pushed, it
	/// logs an error and keeps data in place.
	/// </summary>
	public static ButtonMgrData PopButtonMgr()
	{
		ButtonMgrData currentData = GetInstance().data;

		if(GetInstance().prev2Data != null)
		{
			GetInstance().data = GetInstance().prevData;
			GetInstance().prevData = GetInstance().prev2Data;
			GetInstance().prev2Data = null;
		}else if(GetInstance().prevData != null)
		{
			GetInstance().data = GetInstance().prevData;
			GetInstance().prevData = null;
		}else
		{
			Debug.LogError("Can't Pop Button Mgr");
		}

		return currentData;
	}

	// Use this for initialization
	public void Awake () {
		// DontDestroyOnLoad runs before the duplicate check, so a second copy is destroyed and the
		// first remains the instance.
		DontDestroyOnLoad(gameObject);

		if(buttonMgr != null)
		{
			Debug.LogError("Multiple Instances of ButtonMgr !!");
			Destroy(gameObject);
		}
		else
		{
			Debug.Log("ButtonMgr Init");
			buttonMgr = GetComponent<ButtonMgr>();
		}

	}

	void Start () {
		
	}

	public static void SetCurrentButtonPressed()
	{
		GetInstance().GetData().SetCurrentButtonPressed();
	}

	public static ButtonNav GetCurrentButtonInSelection()
	{
		return GetInstance().GetData().GetCurrentButtonInSelection();;
	}

	/// <summary>
	/// Unhighlights the old selection, then records and highlights button; every selection change
	/// in this class passes through here.
	/// </summary>
	public static void SetNextButtonInSelection(ButtonNav button)
	{
		if(GetCurrentButtonInSelection() != null)
			GetCurrentButtonInSelection().SetOutSelection();

		GetInstance().GetData().SetCurrentButtonInSelection(button);
		button.SetInSelection();
	}

	/// <summary>
	/// Walks ids in ascending order to the entry before the current one. With ids 1, 2, 3, current
	/// 2 selects 1. Current 1 sets isLast, the loop finishes with prevButton at 3, and 3 is
	/// selected. If the current button is absent, nothing changes.
	/// </summary>
	public static void SetPreviousButtonInSelection()
	{
		if(GetInstance() == null)
			return;

		ButtonNav prevButton = null;
		bool isLast = false;

		foreach(KeyValuePair<int, ButtonNav> entry in GetInstance().GetData().GetDicButton())
		{
			if(entry.Value == GetCurrentButtonInSelection())
			{
				if(prevButton == null)
				{
					isLast = true;
				}else
				{
					SetNextButtonInSelection(prevButton);
					break;
				}
			}
			prevButton = entry.Value;
		}

		
		if(isLast)
		{
			SetNextButtonInSelection(prevButton);
		}
	}

	/// <summary>
	/// With ids 1, 2, 3 and current 2, count 2 sets isFind, so entry 3 is selected.
	/// </summary>
	public static void SetNextButtonInSelection()
	{
		if(GetInstance() == null)
			return;

		bool isFind = false;

		int count = 0;
		
		ButtonNav first = null;
		foreach(KeyValuePair<int, ButtonNav> entry in GetInstance().GetData().GetDicButton())
		{
			count++;

			if(count == 1)
			{
				first = entry.Value;
			}

			if(isFind)
			{
				SetNextButtonInSelection(entry.Value);
				break;
			}
		
			// The count test stops the last entry from setting isFind. The selection then wraps to
			// the first entry, as it also does when the current button is absent; an empty set
			// keeps no selection.
			if(entry.Value == GetCurrentButtonInSelection() && count != GetInstance().GetData().GetDicButton().Count)
			{
				isFind = true;
			}
		}

		if(!isFind && first != null)
		{
			SetNextButtonInSelection(first);
		}
	}

	/// <summary>
	/// A duplicate id makes Add throw, so the call returns false and the first button stays
	/// registered. Id 1 becomes the selection as soon as it registers.
	/// </summary>
	public static bool AddButton(ButtonNav button)
	{
		Debug.Log("Add Button"+button.name);
		if(GetInstance() == null)
			return false;

		try
		{
			GetInstance().GetData().GetDicButton().Add(button.GetId(), button);
		}catch
		{
			return false;
		}

		if(button.GetId() == 1)
		{
			button.SetInSelection();
			GetInstance().GetData().SetCurrentButtonInSelection(button);
		}

		return true;
	}

	public static bool RemoveButton(ButtonNav button)
	{
		Debug.Log("Remove Button"+button.name);
		
		if(GetInstance() == null)
			return false;

		try
		{
			// Remove reports a missing id by its return value, so this returns true whenever an
			// instance exists.
			GetInstance().GetData().GetDicButton().Remove(button.GetId());
		}
		catch
		{
			return false;
		}
		return true;
	}

	public static ButtonMgr GetInstance()
	{
		return buttonMgr;
	}

	public static void CreateInstance()
	{
		if(GetInstance() == null)
		{
			// Instantiating the prefab runs its Awake, which sets the static instance.
			Instantiate(Resources.Load("HUD/ButtonMgr"));
		}
	}

	public static void AddListener(ButtonHandler func)
	{
		if(buttonMgr != null)
		{
			buttonMgr.GetData().AddListener(func);
		}
		else
		{
			Debug.LogError("No Instance of ButtonMgr");
		}
	}

	public static void RemoveListener(ButtonHandler func)
	{
		if(buttonMgr != null)
		{
			buttonMgr.GetData().RemoveListener(func);
		}
		else
		{
			Debug.LogError("No Instance of ButtonMgr");
		}
	}

	public void PlaySound()
	{
        if (FXManager.IsFXOn())
        {
			audio.Play();
		}
	}

	void Update()
	{

		// On left mouse release, raycasts from the main camera using 3D physics. A ButtonNav that
		// is hit gets selected, is passed to the listeners and plays the click sound when effects
		// are on.
		if(Input.GetMouseButtonUp(0))
		{
			RaycastHit hit;
			hit = new RaycastHit();
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			if (Physics.Raycast(ray, out hit)) 
			{
				ButtonNav button = hit.transform.gameObject.GetComponent<ButtonNav>();

				if(button != null)
				{
					SetNextButtonInSelection(button);
					GetData().RaiseButtonEvent(button);

					PlaySound();
                }
            }
		}
	}
}
