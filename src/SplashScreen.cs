/*
 * Start spawns a fade-in object, caps the frame rate at 60 and seeds first-launch settings. Once
 * the fade-in object is gone, Update starts a single coroutine that waits, fades out and loads the
 * title scene.
 */
using UnityEngine;
using System.Collections;
 

public class SplashScreen : MonoBehaviour {
	private GameObject fadeObject;
	private bool fadeOffStart;
	
	public static void InitializeFirstGameLaunching(){
		PlayerPrefs.SetInt("CurrentLevel", 1); // Worlds 
		
		FXManager.SetFXEnable(true);
		FXManager.SetMusicEnable(true);
		
	}
	
	// Use this for initialization
	void Start () {
		fadeObject = (GameObject)Instantiate(Resources.Load("GUIFadeScreenOn"));
		fadeOffStart = false;

		Application.targetFrameRate = 60;
		
		// A missing key reads 0, marking a first launch; storing 1 makes later runs skip this.
		if (PlayerPrefs.GetInt("CurrentLevel") == 0){
			InitializeFirstGameLaunching();
		}
	}
	
	private IEnumerator FadeMgr(){
		yield return new WaitForSeconds(1.5f);
		GameObject _fadeObject = (GameObject)Instantiate(Resources.Load("GUIFadeScreenOff"));
        FadeScreen _fadeScript = _fadeObject.GetComponent<FadeScreen>();
        while (!_fadeScript.isFinished()){
			yield return new WaitForSeconds(0.25f);
		}
                
        Application.LoadLevel("TitleScreen");
	}
	
	// Update is called once per frame
	void Update () {		
		if(fadeObject == null && ! fadeOffStart){
			// Set first so the coroutine starts only once.
			fadeOffStart = true;
			StartCoroutine(FadeMgr());
		}
	}
}
