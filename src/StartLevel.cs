/*
 * A level-start panel for numLevel: Start titles it, sets its slide target and spawns a fade
 * screen that darkens to 0.8 alpha. Close or Escape dismisses the panel and fades the screen out
 * with auto-delete. Confirm or Return asks the level select manager to load the level, and Return
 * also dismisses. Input is ignored while the panel is appearing or disappearing.
 */
using UnityEngine;

public class StartLevel : FullWidthSpin {
	public GameObject closeButton;
	public GameObject confirmButton;
	public GameObject bg;
	public TextMesh titleText;
	private FadeScreen fadeScreen;
	
	public int numLevel;
	
	// Use this for initialization
	public override void Start () {
		base.Start();
		
		LevelSelectManager.GetInstance().OnGameObjectClic += OnGameObjectClic;
		titleText.text = numLevel.ToString();

		// Target is 0.55 camera heights below the camera centre.
		finalPosY = Camera.main.transform.position.y  - CamUtils.GetCameraHeight() * 0.55f;
		
		GameObject _fadeObject = (GameObject)Instantiate(Resources.Load("FadeScreenOff"));
        fadeScreen = _fadeObject.GetComponent<FadeScreen>();
        fadeScreen.transform.position = new Vector3(fadeScreen.transform.position.x, fadeScreen.transform.position.y, -10f);		
        fadeScreen.SetAlphaGoal(0.8f);
	}
	
	void OnGameObjectClic(System.Object o, int e){
		if((GameObject)o == closeButton && !isAppearing && !isDisapearing){
			Dismiss();
			
			fadeScreen.SetAlphaGoal(0f);
			fadeScreen.autoDelete = true;
            
		}else if((GameObject)o == confirmButton && !isAppearing && !isDisapearing){
			LevelSelectManager.GetInstance().TryToLoadLevel(numLevel);
		}
	}
	
	
	public override void Update () {
		base.Update();
		
		if(Input.GetKeyDown(KeyCode.Return) && !isAppearing && !isDisapearing){
				LevelSelectManager.GetInstance().TryToLoadLevel(numLevel);	
				Dismiss();
				fadeScreen.SetAlphaGoal(0f);
				fadeScreen.autoDelete = true;
		}else if(Input.GetKeyDown(KeyCode.Escape) && !isAppearing && !isDisapearing){
				Dismiss();
				fadeScreen.SetAlphaGoal(0f);
				fadeScreen.autoDelete = true;
			
		}
	}
}
