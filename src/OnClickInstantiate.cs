/*
 * Releasing the left mouse button over this object's GUI texture spawns the named Resources asset.
 */
using UnityEngine;

public class OnClickInstantiate : MonoBehaviour {
	
	public string gameobjectName;
	
	void Start () {
	}
	
	void Update () {
		
		if(Input.GetMouseButtonUp(0) && guiTexture.HitTest(Input.mousePosition) ) {
			OnClick();
		}
	}
	
	void OnClick () {
		// The name is a path relative to a Resources folder and is reloaded on every click.
		Instantiate(Resources.Load(gameobjectName));
	}
}
