/*
 * Base for menu buttons: holds a TextMesh label and an integer id, and makes sure a ButtonMgr
 * exists in Awake, before buttons register in Start.
 */
using UnityEngine;

public class Button : MonoBehaviour {

	public TextMesh textMesh;
	public int id;

	protected virtual void Awake()
	{
		if(ButtonMgr.GetInstance() == null)
		{
			ButtonMgr.CreateInstance();
		}
	}

	protected virtual void Start () {

	}
	
	public string GetLabel()
	{
		// Unlike SetLabel, this expects textMesh to be assigned.
		return textMesh.text;
	}

	public virtual void SetLabel(string _label)
	{
		if(textMesh != null)
		{
			textMesh.text = _label;
		}
	}

	public void SetId(int _id)
	{
		id = _id;
	}

	public int GetId()
	{
		return id;
	}
}
