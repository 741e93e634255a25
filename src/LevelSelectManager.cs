/*
 * Abstract base for the level-select controller. It lives on the main camera and is reached
 * through GetInstance. Start fades the screen in, sets the lighting, listens for button events and
 * awards two achievements from saved star counts. A button press with nothing else open checks
 * progression and the star gates, then opens a start-level menu; TryToLoadLevel spends a life and
 * fades out into a cut scene or the level itself. Subclasses supply the world layout, cut-scene
 * names and ambient light.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class LevelSelectManager : MonoBehaviour
{
    protected LevelSelectManager() { }

	#region VARIABLES

	StartLevel spinStartLevel;
	public GameObject GameObjectHUDLife;
	public GameObject GameObjectHUDUserPortrait;

	public GameObject GameObjectMenuSpinStartLevel;

    public event EventHandler OnGameObjectClic;

    LevelSelectCamDpct levelSelectCampDpct;

    int nbStars;

	/// <summary>
	/// Static, so every instance and GetDefaultTimeScale share one value.
	/// </summary>
	protected static float defaultTimeScale = 1.75f;

	#endregion

	public static LevelSelectManager GetInstance ()
	{
        
		return Camera.main.GetComponent<LevelSelectManager>();
	}


	protected virtual void Start ()
	{
		Instantiate(Resources.Load("GUIFadeScreenOn"));
		ManageAmbiantLight();
		
		if (FXManager.IsMusicOn())
			audio.Play();
		
		ButtonMgr.AddListener(buttonEvent);
		
		levelSelectCampDpct = Camera.main.GetComponent<LevelSelectCamDpct>();

        nbStars = SavedProperties.GetNbTotalStars();

        Debug.Log("Total Stars:"+nbStars);

        bool bNoStar = true;
        bool bNoThreeStars = true;

        // Scans levels 1 to 99. A level with 0 or 1 star clears both flags and ends the scan, and
        // a level with 2 clears only bNoStar. ACHIEVEMENT_9 therefore needs no level at 0 or 1,
        // and ACHIEVEMENT_10 needs no level at 0, 1 or 2.
        for (int i = 1; i < 100; i++)
        {
            if (SavedProperties.GetStarsInLevel(i) == 0 || SavedProperties.GetStarsInLevel(i) == 1)
            {
                bNoThreeStars = false;
                bNoStar = false;
                break;
            }
            else if (SavedProperties.GetStarsInLevel(i) == 2)
            {
                bNoStar = false;
            }
        }

        if (bNoStar)
            SavedProperties.UnlockTrophy(SavedProperties.Achievement.ACHIEVEMENT_10);
        if (bNoThreeStars)
            SavedProperties.UnlockTrophy(SavedProperties.Achievement.ACHIEVEMENT_9);
    }

    public StartLevel GetSpinStartLevel ()
    {
        return spinStartLevel;
    }

    protected virtual void ManageAmbiantLight()
    {
        
    }
    
    public IEnumerator LoadLevel(string strLevel)
    {
        FadeScreen _fadeScreen = ((GameObject)Instantiate(Resources.Load("GUIFadeScreenOff"))).GetComponent<FadeScreen>();
        
        Camera.main.GetComponent<FadeAudio>().SetFadeOut();
        
        _fadeScreen.transform.parent = transform;
        _fadeScreen.transform.Translate(0.0f, 0.0f, 5.0f);
        
        // This removes the camera controller from the manager's own object, freezing the map;
        // ManageClickOnLevel then returns early because the component is gone.
        Destroy(gameObject.GetComponent<LevelSelectCamDpct>());
        
        // Volume drops by deltaTime about every 0.01 s until the fade screen finishes, then the
        // light is reset to white and the scene loads after 0.25 s.
        while (!_fadeScreen.isFinished())
        {
            audio.volume -=  Time.deltaTime;
            yield return new WaitForSeconds(0.01f);
        }
        
        RenderSettings.ambientLight = new Color(1.0f, 1.0f, 1.0f);
        
        yield return new WaitForSeconds(0.25f);
        
        Application.LoadLevel(strLevel);
    }

    public static float GetDefaultTimeScale ()
	{
	
		return defaultTimeScale;
	}

    private bool CheckUnlockWorld (int level)
    {
        Debug.Log("Check UNlock");
        // Progression beyond the level means it has already been passed, so no gate applies.
        // Otherwise level 40 needs 60 stars, 60 needs 100 and 80 needs 175; for example 45 stars
        // at level 40 shows a popup asking for 15 more.
        if (SavedProperties.GetProgression() > level)
        {
            return true;
        }

        
        if (level == 40 && nbStars < 60 )
        {
            ((GameObject)Instantiate(Resources.Load("HUD/MenuUnlockWorld"))).GetComponent<PopUpUnlockWorld>().nbStarsNeeded = 60 - nbStars;
            return false;
        }

        if (level == 60 && nbStars < 100)
        {
            ((GameObject)Instantiate(Resources.Load("HUD/MenuUnlockWorld"))).GetComponent<PopUpUnlockWorld>().nbStarsNeeded = 100 - nbStars;
            return false;
        }

        if (level == 80 && nbStars < 175)
        {
            ((GameObject)Instantiate(Resources.Load("HUD/MenuUnlockWorld"))).GetComponent<PopUpUnlockWorld>().nbStarsNeeded = 175 - nbStars;
            return false;
        }

        return true;
    }

	public void TryToLoadLevel (int level)
	{
		// When this returns false, any open start menu is dismissed and the no-more-life menu is
		// shown instead of loading.
		if (SavedProperties.DecreaseRemainingLife())
		{
			string strCutScene = GetCutSceneString(level);
			
			if (strCutScene != null)
            {
                // For a layout of 5 worlds of 20 levels this is level 101; its cut scene plays
                // with nextLevelToLoad set to -1.
                if (level == (GetNbWorlds() * GetNbLevelsInAWorld()) + 1) // Last level
                    CutScene.nextLevelToLoad = -1;
                else
				    CutScene.nextLevelToLoad = level;

				StartCoroutine(LoadLevel(strCutScene));
			}
			else
				StartCoroutine(LoadLevel(GetStringLevel(level)));
		}
		else
		{
            if (spinStartLevel != null)
                spinStartLevel.Dismiss();

			Instantiate(Resources.Load("HUD/MenuNoMoreLife"));
		}
	}

	void TryCreateLevelStarter (int level)
	{
        Debug.Log("Try Create");
		// Levels beyond the saved progression are ignored without feedback.
		if (level <= SavedProperties.GetProgression())
		{
			if (!CheckUnlockWorld(level))
				return;

            spinStartLevel = ((GameObject)Instantiate(GameObjectMenuSpinStartLevel)).GetComponent<StartLevel>();
            spinStartLevel.numLevel = level;

			// Stops any glide so the menu opens over a still map.
			gameObject.GetComponent<LevelSelectCamDpct>().StopMoving();
		}
	}

	void ManageClickOnLevel()
	{
		if (Input.GetMouseButtonUp(0))
		{

            LevelSelectCamDpct levelSelectCamDpct = gameObject.GetComponent<LevelSelectCamDpct>();
            
            // A release that ends a drag, or comes after the controller is destroyed, is not
            // treated as a click.
            if (levelSelectCamDpct == null || levelSelectCamDpct.isDragging())
                return;

			RaycastHit hit = new RaycastHit();
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			if (Physics.Raycast(ray,out hit))
			{
				MenuInGame menuInGame = hit.collider.gameObject.GetComponent<MenuInGame>();
				
				if (menuInGame != null)
				{
					// The in-game menu button is ignored while a start-level menu is open, but
					// OnGameObjectClic still fires for any object hit.
					if (spinStartLevel == null)
						menuInGame.OnClick();
				}
				else
				{
					OnClickLoadScene onClickLoadScene = hit.collider.gameObject.GetComponent<OnClickLoadScene>();
					
					if (onClickLoadScene != null)
					{
						onClickLoadScene.OnClick();
					}
				}

                if (OnGameObjectClic != null)
                    OnGameObjectClic(hit.transform.gameObject, 0);
			}
		}
		else if (Input.GetMouseButtonDown(0))
		{
			RaycastHit hit = new RaycastHit();
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			if (Physics.Raycast(ray,out hit))
			{
                // HorizSpin gets the hit point on press, not on release.
                HorizSpin horizSpin = hit.transform.gameObject.GetComponent<HorizSpin>();
				
				if (horizSpin != null)
				{
					horizSpin.InputDown(hit.point);
				}
            }
        }
    }

    void ManageInputLevelSelect()
    {

        // Arrow keys step through the buttons and glide the camera to the selected one; Return
        // presses it.
        if (spinStartLevel != null || PopUpBase.GetCurrent() != null)
            return;

        if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.DownArrow))
        {
            ButtonMgr.SetNextButtonInSelection();
            levelSelectCampDpct.SetTargetPos(ButtonMgr.GetCurrentButtonInSelection().transform.position);
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.UpArrow))
        {
            ButtonMgr.SetPreviousButtonInSelection();
            levelSelectCampDpct.SetTargetPos(ButtonMgr.GetCurrentButtonInSelection().transform.position);
        }
        else if (Input.GetKeyDown(KeyCode.Return))
        {
            ButtonMgr.SetCurrentButtonPressed();
        }
    }

	protected virtual void Update ()
	{		
		ManageClickOnLevel();

        ManageInputLevelSelect();
	}

	public void buttonEvent (Button button)
	{
        if (spinStartLevel == null && PopUpBase.GetCurrent() == null)
            TryCreateLevelStarter (button.GetId());
	}

	public void IndirectDestroy(GameObject obj)
	{
        Destroy(obj);
	}

    public LevelPortraits InstantiateLevelPortrait ()
    {
        GameObject go =  new GameObject("LevelPortraits");
        return go.AddComponent<LevelPortraits>();
    }

    protected abstract int GetNbWorlds();
    protected abstract int GetNbLevelsInAWorld();

    /// <summary>
    /// Pads to three digits: 7 gives Level_007, 42 gives Level_042 and 101 gives Level_101.
    /// </summary>
    public static string GetStringLevel(int level)
    {
        if (level < 10)
            return "Level_00" + level;
        else if (level < 100)
            return "Level_0" + level;
        else
            return "Level_" + level;
    }

    protected abstract string GetCutSceneString(int level);
    
}
