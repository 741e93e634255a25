using UnityEngine;

public class DynamicTile : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Horizontal tiling is multiplied by aspect/0.563. For example, a 0.75 aspect gives about
		// 1.33.
		float tilingFactor = (float)Screen.width / (float)Screen.height/(0.563f);
		
		renderer.material.mainTextureScale = new Vector2(renderer.material.mainTextureScale.x * tilingFactor, 1.0f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
