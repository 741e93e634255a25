using UnityEngine;

public class LightStrobe : MonoBehaviour {

	private Light myLight;
	public float Speed = 2, Intensity = 2, Intensity_Min = 0;
	private float x;
	// Use this for initialization
	void Start () {
		// Without a Light component the whole object is destroyed.
		if(light == null) 
        {
		     Destroy (gameObject);
			 return;
        }
        myLight = light;
	}
	
	// Update is called once per frame
	void Update () {
		// Perlin noise is roughly 0..1, so intensity ranges from Intensity_Min to about
		// Intensity_Min + Intensity.
		myLight.intensity = Intensity_Min+Mathf.PerlinNoise(x, 0) * Intensity;
        x = x + Time.deltaTime * Speed;
	}
}
