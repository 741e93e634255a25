using UnityEngine;

public class MatOffsetAnim : MonoBehaviour
{
	public Material material;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void FixedUpdate ()
	{
		// Scrolls 4 texture widths per second; % 1 keeps the offset within one width.
		material.mainTextureOffset = new Vector2((material.mainTextureOffset.x + 4 * Time.deltaTime) % 1, 0);
	}
}
