/*
 * Title menu. Start captures the Music and SFX labels, adds ON or OFF, and registers buttonEvent
 * with ButtonMgr. Update maps the arrows to next or previous selection and Return to a press.
 * buttonEvent acts by id: 1 fades out and loads LevelSelect, 2 shows the delete-save confirm pair,
 * 3 deletes PlayerPrefs, 4 cancels, and 5 and 6 toggle music and effects.
 */
using UnityEngine;
using System.Collections;

public class TitleScreen : MonoBehaviour {

	public GameObject bgTitleScreen;

	public Button ConfirmSave;
	public Button CancelSave;

	public Button Music;
	public Button SFX;

	private string MusicLabel;
	private string SFXLabel;

	/// <summary>
	/// Counts SFX presses modulo 8 and is reset by ids 3, 4 and 5. After seven presses in a row, id
	/// 2 sets progression 101 and adds 1000 ghosts.
	/// </summary>
	private int cheatCode;

	public void buttonEvent(Button button)
	{
		Debug.Log("Clic sur "+button.name);
		switch(button.GetId())
		{
		case 1:
			// Unregistered first, so clicks during the fade reach no handler.
			ButtonMgr.RemoveListener(buttonEvent);
			StartCoroutine(LoadLevelSelect());
			break;
		case 2:
			ShowConfirmDeleteSave();
			if(cheatCode == 7)
			{
				SavedProperties.SetProgression(101);
				SavedProperties.AddNbGhostsCaptured(1000);
			}
			break;
		case 3:
			PlayerPrefs.DeleteAll();
			SplashScreen.InitializeFirstGameLaunching();
			// Labels are rebuilt from FXManager's state after the wipe.
			UpdateMusicLabel();
			UpdateSFXLabel();

			HideDeleteConfirmSave();
			cheatCode = 0;
			break;
		case 4:
			HideDeleteConfirmSave();
			cheatCode = 0;
			break;
		case 5:
			FXManager.SetMusicEnable(!FXManager.IsMusicOn());
			UpdateMusicLabel();
			cheatCode = 0;
			break;
		case 6:
			FXManager.SetFXEnable(!FXManager.IsFXOn());
			UpdateSFXLabel();
			cheatCode = (cheatCode+1)%8;
			break;
		}

	}
	
	void ShowConfirmDeleteSave()
	{

		if(!ConfirmSave.gameObject.activeSelf)
		{
			// Buttons register before activation. When they are activated for the first time,
			// ButtonNav.Start's own AddButton is rejected as a duplicate id. The Button fields
			// must hold ButtonNav, or the casts throw.
			ButtonMgr.AddButton((ButtonNav)ConfirmSave);
			ButtonMgr.AddButton((ButtonNav)CancelSave);
			ConfirmSave.gameObject.SetActive(true);
			CancelSave.gameObject.SetActive(true);
		}
	}
	

	void HideDeleteConfirmSave()
	{
		
		if(ConfirmSave.gameObject.activeSelf)
		{
			ButtonMgr.RemoveButton((ButtonNav)ConfirmSave);
			ButtonMgr.RemoveButton((ButtonNav)CancelSave);
			ConfirmSave.gameObject.SetActive(false);
			CancelSave.gameObject.SetActive(false);
		}
	}

	void UpdateSFXLabel()
	{
		if(FXManager.IsFXOn())
		{
			SFX.SetLabel(SFXLabel + " ON");
		}
		else
		{
			SFX.SetLabel(SFXLabel + " OFF");
		}
	}

	void UpdateMusicLabel()
	{
		if(FXManager.IsMusicOn())
		{
			PlayMusic();
			Music.SetLabel(MusicLabel + " ON");
		}
		else
		{
			// Pauses, so PlayMusic resumes the clip instead of restarting it.
			audio.Pause();
			Music.SetLabel(MusicLabel + " OFF");
		}
	}

	void PlayMusic()
	{
        if (FXManager.IsMusicOn())
        {
			audio.Play();
		}
	}

	// Use this for initialization
	void Start () {
		// Each base label is read once, before UpdateMusicLabel or UpdateSFXLabel appends its
		// suffix, so the suffixes never accumulate.
		MusicLabel = Music.GetLabel();
		UpdateMusicLabel();
		SFXLabel = SFX.GetLabel();
		UpdateSFXLabel();

		ButtonMgr.AddListener(buttonEvent);

		PlayMusic();
	}


	IEnumerator LoadLevelSelect()
	{
		// Polls the prefab's fade about every 0.01 s, lowering the music volume by each frame's
		// delta, then loads the scene.
		FadeScreen _fadeScreen = ((GameObject)Instantiate(Resources.Load("FadeScreenOff"))).GetComponent<FadeScreen>();
		while(!_fadeScreen.isFinished())
		{
			audio.volume -= Time.deltaTime;
			yield return new WaitForSeconds(0.01f);
		}
		
		Application.LoadLevel("LevelSelect");
	}

	/// <summary>
	/// Marks world N bought when the id contains world_N for N from 2 to 5; only the first match
	/// counts, and other ids are ignored.
	/// </summary>
	void onRestoreSuccess(string id)
	{

		if(id.Contains("world_2"))
		{
			SavedProperties.SetWorldBought(2);
		}
		else if(id.Contains("world_3"))
		{
			SavedProperties.SetWorldBought(3);
		}
		else if(id.Contains("world_4"))
		{
			SavedProperties.SetWorldBought(4);
		}
		else if(id.Contains("world_5"))
		{
			SavedProperties.SetWorldBought(5);
		}
	}

	// Update is called once per frame
	void Update () {
		// The else-if chain allows one action per frame; right or down wins over the other keys.
		if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.DownArrow))
		{
			ButtonMgr.SetNextButtonInSelection();
		}
		else if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.UpArrow))
		{
			ButtonMgr.SetPreviousButtonInSelection();
		}
		else if(Input.GetKeyDown(KeyCode.Return))
		{
			ButtonMgr.SetCurrentButtonPressed();
		}
	}
}
