/*
 * Abstract base for a horizontal strip of selectable items that scrolls by physics. Init sizes the
 * object to hold nbTotalItem items, sets its ConfigurableJoint slide limit and has the subclass
 * create each item and a selection marker. Presses arrive through InputDown with a world position.
 * Each frame InputMgr turns a horizontal drag into force on the rigidbody, while a release with no
 * drag selects the pressed item through ClickOnItem, which ends in OnItemSelect. isShowing and
 * isStartDrag are static, so all instances share them.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class HorizSpin : MonoBehaviour
{
	private Vector3 prevMousePos;
	private Vector3 initialMousePos;
	private bool isInputDown;
	
	/// <summary>
	/// Static and shared by all strips; IsDragging reports it without an instance.
	/// </summary>
	private static bool isStartDrag = false;
	
	private int nextSelectable;
	private int currentSelected;
	
	public bool isFix = true;
	public bool oneSelectOnly = true;
	public enum enumPosSpin
	{
		TOP,
		BOTTOM,
		CENTER,
		NONE
	}
	
	protected enumPosSpin posSpin;
	
	public bool isSpring = false;
	
	/// <summary>
	/// Set by Init, cleared by Dismiss or by destroying any instance.
	/// </summary>
	protected static bool isShowing;
	
	private float itemWidth;
	protected float itemWidthRatio;
	protected float itemHeightRatio = 0.5f;
	
	public static bool IsShowing()
	{
		return isShowing;
	}
	
	void OnDestroy()
	{
		isShowing = false;
	}
	
	public void Dismiss()
	{
		Debug.Log("Dismiss");
		isShowing = false;
	}
	
	/// <summary>
	/// Does nothing when only one selection is allowed.
	/// </summary>
	public void SelectAll()
	{
		if (oneSelectOnly)
		{
			return;
		}
		
		for (int i = 0 ; i < itemList.Count ; i++)
		{
			itemList[i].SetSelected(true);
		}
		
		
	}
	
	
	
	public int nbTotalItem = 9;
	protected List<HorizSpinItem> itemList;
	protected GameObject visualItemSelected;
	
	protected void Init()
	{
		isShowing = true;
		
		itemList = new List<HorizSpinItem>();
		
		InitItemWidth();
		
		Vector3 vec = GetComputePosition();
		
		SetPosition(vec);
		
		// The strip spans all items side by side, and its height is item width times
		// itemHeightRatio.
		transform.localScale = new Vector3(nbTotalItem*itemWidth, itemWidth*itemHeightRatio, transform.localScale.z);
		
		ConfigurableJoint cj = GetComponent<ConfigurableJoint>();
		SoftJointLimit sjl = new SoftJointLimit();
		
		// Travel is half the strip width minus CamUtils.GetCameraWidth(), floored at 0, so a short
		// strip gets no travel.
		float limitSpin = transform.localScale.x/2.0f - CamUtils.GetCameraWidth();
		if (limitSpin < 0)
		{
			limitSpin = 0;
		}
		
		sjl.limit = limitSpin;
		
		// Without isSpring the limit keeps SoftJointLimit's default bounciness, spring and damper.
		if (isSpring)
		{
			sjl.bounciness = 0.2f;
			sjl.spring = 50.0f;
			sjl.damper = 2.0f;
		}
		
		cj.linearLimit =sjl;
		
		for (int i = 0 ; i < nbTotalItem ; i++)
		{
			GameObject go = InstantiateGameObjectForItem(i);
			// Centres item i: with 9 items of width 1 at x 0, item 0 sits at -4 and item 8 at 4.
			go.transform.position = new Vector3(transform.position.x + itemWidth/2.0f - nbTotalItem/2.0f*itemWidth + i*itemWidth,
								   transform.position.y, transform.position.z);
			go.transform.localScale = new Vector3(itemWidth,transform.localScale.y,1.0f);
			// Assigning the parent keeps the world position and scale just set, so the item stays
			// itemWidth wide in world units.
			go.transform.parent = transform;
			go.GetComponent<HorizSpinItem>().SetSelected(false);
			
			itemList.Add(go.GetComponent<HorizSpinItem>());
		}
		
		visualItemSelected = InstantiateVisualSelectedItem();
		
		if(visualItemSelected != null)
		{
			visualItemSelected.transform.position = new Vector3(itemWidth/2.0f - nbTotalItem/2.0f*itemWidth + 6*itemWidth, transform.position.y,
								   					visualItemSelected.transform.position.z);
			visualItemSelected.transform.localScale = new Vector3(itemWidth,transform.localScale.y,1.0f);
			visualItemSelected.transform.parent = transform;
			
			// The marker stays hidden until ClickOnItem, and its active state is what
			// IsSpellSelected reads.
			visualItemSelected.SetActive(false);
		}
	}
	
	protected virtual void Start()
	{
		Init();
	}
	
	public void SetPosition(Vector3 vec)
	{
		transform.position = vec;
		// The joint anchor follows the new position, so the slide limit is measured from there.
		GetComponent<ConfigurableJoint>().connectedAnchor = vec;
	}
	
	private Vector3 GetComputePosition()
	{
		// TOP is the default: the strip's upper edge sits at camera y plus
		// CamUtils.GetCameraHeight(). BOTTOM mirrors that, CENTER uses camera y and NONE keeps the
		// current y. x is the camera's in every case.
		Vector3 vec = new Vector3(
			Camera.main.transform.position.x, 
			CamUtils.GetCameraHeight() + Camera.main.transform.position.y - itemWidth * itemHeightRatio*0.5f, 
			transform.position.z);
		
		if (posSpin == enumPosSpin.BOTTOM)
		{
			vec.y = -CamUtils.GetCameraHeight() + Camera.main.transform.position.y + (itemWidth * itemHeightRatio)*0.5f;
		}
		else if (posSpin == enumPosSpin.CENTER)
		{
			vec.y = Camera.main.transform.position.y;
		}
		else if (posSpin == enumPosSpin.NONE)
		{
			vec.y = transform.position.y;
		}
		
		return vec;
	}
	
	private void InitItemWidth()
	{
		itemWidth = CamUtils.GetCameraWidth() * itemWidthRatio / CamUtils.GetRatioScale();
	}
	
	public float DragForce = 10;
	
	// Update is called once per frame
	protected virtual void Update () {
		
		InputMgr();
		
		// When not fixed, size and vertical place are recomputed every frame, while x and the
		// anchor's x are left alone so the scroll offset is kept.
		if (isFix == false)
		{
			InitItemWidth();
			transform.localScale = new Vector3(nbTotalItem*itemWidth, itemWidth*itemHeightRatio, transform.localScale.z);
			
			Vector3 vec = GetComputePosition();
			transform.position = new Vector3(transform.position.x, vec.y, transform.position.z);
			
			GetComponent<ConfigurableJoint>().connectedAnchor = new Vector3(GetComponent<ConfigurableJoint>().connectedAnchor.x,
																			vec.y,
																			transform.position.z);
		}
	}
	
	public bool IsInputDown()
	{
		return isInputDown;
	}
	
	public void InputDown(Vector3 pos)
	{
		isInputDown = true;
		isStartDrag = false;
		initialMousePos = Input.mousePosition;
		// The pressed item index is taken here and used on release by ClickOnItem and Unselect.
		nextSelectable = GetId(pos.x);
	}
	
	/// <summary>
	/// Truncation means an x up to one item width left of the strip still maps to 0, and further
	/// left it gives a negative index.
	/// </summary>
	public int GetId(float x)
	{
		float leftEdgeX = transform.position.x - itemWidth*nbTotalItem/2.0f;
		
		// Truncating division; 9 items of width 1 centred at 0 give leftEdgeX -4.5, so x -4.2 maps to
		// item 0.
		int id = (int)((x - leftEdgeX)/(itemWidth));
		
		return id;
	}
	
	public float GetPosX(int Id)
	{
		// Centre of item Id, the same formula Init uses to place items, so GetId(GetPosX(i)) is i.
		return (transform.position.x + itemWidth/2.0f - nbTotalItem/2.0f*itemWidth + Id*itemWidth);
	}
	
	public void Unselect()
	{
		
		if (visualItemSelected != null)
		{
			visualItemSelected.SetActive(false);
		}
		
		itemList[nextSelectable].SetSelected(false);
		
		currentSelected = -1;
					
		
	}
	
	public void ClickOnItem()
	{
		// Tapping the current selection again hides the marker and deselects it.
		if (itemList[nextSelectable].IsSelected() && nextSelectable == currentSelected)
		{
			Unselect();
			return;
		}
		
		
		if(visualItemSelected != null)
		{
			visualItemSelected.transform.position = new Vector3(GetPosX(nextSelectable), 
					   visualItemSelected.transform.position.y, visualItemSelected.transform.position.z);
				
			visualItemSelected.SetActive(true);
		}
		
		// In single-select mode the previous item is cleared before the new one toggles; in
		// multi-select mode earlier selections stay.
		if (currentSelected != -1 && oneSelectOnly)
		{
			itemList[currentSelected].SetSelected(false);
		}
		
		
		// SwitchSelect toggles, so in multi-select mode tapping a selected item that is not
		// currentSelected deselects it, yet it still becomes currentSelected and OnItemSelect
		// runs.
		itemList[nextSelectable].SwitchSelect();
		currentSelected = nextSelectable;
		
		OnItemSelect(itemList[currentSelected]);
	}
	
	
	void InputMgr()
	{
		if (isInputDown)
		{
			if (isStartDrag == false)
			{
				
				// A drag starts only after the pointer moves more than 3% of screen width from the
				// press, which is 31 pixels on a 1000-pixel screen. Until then no force is
				// applied.
				if (Mathf.Abs(Input.mousePosition.x - initialMousePos.x) / Screen.width > 0.03f)
				{
					isStartDrag = true;
					
					prevMousePos = Input.mousePosition;
				}
			}
			else
			{
				// Force scales with this frame's pointer movement as a screen fraction: 10 px on
				// 1000 px with DragForce 10 and deltaTime 0.016 gives 0.01*10000*10*0.016 = 16.
				Vector3 vec = new Vector3(((Input.mousePosition.x - prevMousePos.x) / (Screen.width) * 10000.0f * DragForce) 
					* Time.deltaTime, 0,0);
				
				rigidbody.AddForce(vec);
				
				prevMousePos = Input.mousePosition;
			}
		}
		
		// A release with no drag counts as a tap, and either way both flags are cleared.
		if (Input.GetMouseButtonUp(0) && isInputDown)
		{
			if (isStartDrag == false)
			{
				ClickOnItem();
			}
			
			isInputDown = false;
			isStartDrag = false;
		}
	}
	
	public abstract void OnItemSelect(HorizSpinItem item);
	
	public abstract GameObject InstantiateGameObjectForItem(int i);
	public abstract GameObject InstantiateVisualSelectedItem();
	
	public HorizSpinItem GetCurrentItemSelected()
	{
		// A selection counts only while the marker exists and is active, so a strip with no marker
		// never reports one.
		if (IsSpellSelected() == false)
		{
			return null;
		}
		
		return itemList[currentSelected];
	}
	
	public bool IsSpellSelected()
	{
		if (!visualItemSelected) return false;
		
		if (visualItemSelected.activeSelf)
		{
			return true;
		}
		
		return false;
	}
	
	public static bool IsDragging()
	{
		return HorizSpin.isStartDrag;
	}
}
