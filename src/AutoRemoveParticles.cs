using UnityEngine;

public class AutoRemoveParticles : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// The object must carry a ParticleSystem, and it is destroyed on the first frame that
		// system is not playing.
		if(!particleSystem.isPlaying)
		{
			Destroy(gameObject);
		}
	}
}
