/*
 * Holds one screen's navigation state: buttons in a SortedDictionary, so next and previous follow
 * ascending ids, the highlighted button, and the ButtonHandler listeners. SetCurrentButtonPressed
 * passes the highlight to the listeners, and it may be null.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonMgrData {

	private SortedDictionary<int, ButtonNav> dicButton;

	private ButtonNav currentButtonInSelection;

	public event ButtonHandler buttonEvent;

	public ButtonMgrData()
	{
		dicButton = new SortedDictionary<int, ButtonNav>();
	}

	/// <summary>
	/// Returns the live dictionary; ButtonMgr adds, removes and iterates through it.
	/// </summary>
	public SortedDictionary<int, ButtonNav> GetDicButton()
	{
		return dicButton;
	}

	public void Clear()
	{
		// Listeners are dropped along with the buttons, so screens must register again.
		buttonEvent = null;
		currentButtonInSelection = null;
		dicButton.Clear();
	}

	public ButtonNav GetCurrentButtonInSelection()
	{
		return currentButtonInSelection;
	}

	public void SetCurrentButtonInSelection(ButtonNav _button)
	{
		currentButtonInSelection = _button;
	}

	public void SetCurrentButtonPressed()
	{
		if(buttonEvent != null)
		{
			buttonEvent(GetCurrentButtonInSelection());
		}
	}

	public void AddListener(ButtonHandler func)
	{
		buttonEvent += func;
	}

	public void RemoveListener(ButtonHandler func)
	{
		buttonEvent -= func;
	}

	public void RaiseButtonEvent(ButtonNav _button)
	{
		if(buttonEvent != null)
		{
			buttonEvent(_button);
		}
	}
}
