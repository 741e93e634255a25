/*
 * Steps a sprite-sheet animation on mat. Every frameTime seconds it advances the column modulo
 * nbWidthFrames, sets the tiling to one cell and the offset to that column, and stays on the
 * bottom row.
 */
using UnityEngine;

public class CustomTextureAnim : MonoBehaviour {

	public int nbWidthFrames;
	public int nbHeightFrames = 1;

	public float frameTime = 0.1f;

	public Material mat;

	public bool loop;
	public bool autoPlay;

	private float currentFrameTime;
	private int currentFramePos;

	// Use this for initialization
	void Start () {
		Reinit();
	}

	void Reinit()
	{
		currentFrameTime = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
		if(currentFrameTime < frameTime)
		{
			currentFrameTime += Time.deltaTime;
		}

		if(currentFrameTime >= frameTime)
		{
			// nbWidthFrames must be at least 1; zero makes the modulo throw.
			currentFramePos = (currentFramePos+1)%nbWidthFrames;
			UpdateTextureOffset();
			// Subtracting keeps the leftover time. With frameTime 0.1 and a 0.15 s frame, 0.05
			// carries over, but there is at most one step per frame.
			currentFrameTime -= frameTime;
		}
	}

	void UpdateTextureOffset()
	{
		mat.mainTextureScale = new Vector2(1.0f / nbWidthFrames, 1.0f / nbHeightFrames);
		mat.mainTextureOffset = new Vector2((1.0f/nbWidthFrames)*currentFramePos, 0);
	}
}
