/*
 * Destroys this object at start once the saved progression is past maxLevelBeforeDestroying.
 */
using UnityEngine;

public class Cloud : MonoBehaviour {

	public int maxLevelBeforeDestroying;

	void Start () {
	
		if(SavedProperties.GetProgression() > maxLevelBeforeDestroying)
		{
			Destroy(gameObject);
		}

	}

}
