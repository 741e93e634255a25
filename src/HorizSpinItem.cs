/*
 * Holds one strip item's selected flag, and toggling goes through the virtual SetSelected, which
 * subclasses can override.
 */
using UnityEngine;

public class HorizSpinItem : MonoBehaviour
{
	bool isSelected;
	
	public bool IsSelected()
	{
		return isSelected;
	}
	
	public virtual void SetSelected(bool b)
	{
		isSelected = b;
	}
	
	public void SwitchSelect()
	{
		SetSelected(!IsSelected());
	}
}
