/*
 * Plays a cut scene with music and waits for a click. The click starts a fade-out that lowers the
 * volume and then loads either the level select scene or the level in nextLevelToLoad.
 */
using UnityEngine;
using System.Collections;

public class CutScene : MonoBehaviour {

	bool isLoading;

	public static int nextLevelToLoad=1;



	float initialTimeScale;

	// Use this for initialization
	void Start () {
		isLoading=false;

		Instantiate(Resources.Load("FadeScreenOn"));
		// The time scale is saved and forced to 1 so that the fade and Time.deltaTime run during
		// the scene; FadeAndLoad restores it before loading.
		initialTimeScale=Time.timeScale;
		Time.timeScale=1;

		if(FXManager.IsMusicOn())
		{
			audio.Play();
		}
	}
	
	IEnumerator FadeAndLoad () {
		
		FadeScreen fs = ((GameObject)Instantiate(Resources.Load("FadeScreenOff"))).GetComponent<FadeScreen>();
		// The loop polls every 0.01 s until the fade reports it is done, lowering the volume by
		// about one unit per second.
		while(! fs.isFinished() )
		{
			audio.volume-=Time.deltaTime;
			yield return new WaitForSeconds(0.01f);
		}
		
		Time.timeScale=initialTimeScale;
		// A value of -1 sends the player back to level select instead of to a numbered level.
		if( nextLevelToLoad==-1)
		{
			Application.LoadLevel("LevelSelect");
		}
		else
		{
			Application.LoadLevel(LevelSelectManager.GetStringLevel(nextLevelToLoad));
		}
	}


	// Update is called once per frame
	void Update () {
		// isLoading makes sure only one fade coroutine starts, even if the player clicks again.
		if(Input.GetMouseButtonUp(0) && !isLoading)
		{			
			isLoading=true;
			StartCoroutine(FadeAndLoad());			
		}
	}
}
