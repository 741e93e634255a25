using UnityEngine;

public class AutoDestroy : MonoBehaviour {

	public float TimeBeforeDestroy = 1.0f;

	// Update is called once per frame
	void Update () {

		TimeBeforeDestroy -= Time.deltaTime;

		// A starting value of 0 or less destroys the object on its first Update.
		if(TimeBeforeDestroy < 0)
		{
			Destroy(gameObject);
		}
	}
}
