using UnityEngine;

public class WiiOnly : MonoBehaviour
{
	public WiiOnly()
	{}
	
	// Use this for initialization
	void Start () 
	{
		// Destroys its object on start, so nothing attached to it stays in the scene.
		Destroy(gameObject);
	}
}
