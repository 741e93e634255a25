/*
 * Sets up one level-select button from saved progression. Buttons past the unlocked level are
 * destroyed, finished levels get the finished material, and the current level centers the camera
 * and becomes the next selection. Star icons are hidden for stars not earned.
 */
using UnityEngine;

public class LevelButton : ButtonNav {
	public Material matLevelFinished;
	public Material matLevelFinishedGold;
	
	public GameObject[] objStars;
	public GameObject Bg;
	
	private int numLevel;
	
	protected override void Start () {
		int nCurrentLevel = SavedProperties.GetProgression();
		
		if (nCurrentLevel < 1) {
			nCurrentLevel = 1;
		}
		Application.targetFrameRate = 60;
		// Test if it's the final level.
		if (textMesh.text == "END")
			numLevel = 101;
		else
			numLevel = int.Parse(textMesh.text);
		
		// Hide all button who have not been unlocked.
		if (nCurrentLevel < GetNumLevel()) {
			// Destroyed before base.Start, so locked buttons never register with the navigation
			// base.
			Destroy(gameObject);
			return;
		}
		
		base.Start();
		
		// Level finished
		if (nCurrentLevel > GetNumLevel()) {
			Bg.renderer.material = matLevelFinished;
		}
		else if (nCurrentLevel == GetNumLevel()) {
			Camera.main.GetComponent<LevelSelectCamDpct>().InitialPosTarget(transform.position);
			ButtonMgr.SetNextButtonInSelection(this);
		}
		
		StarMgr();
	}
	
	private void		StarMgr() {
		int nbStars = 0;
		if (SavedProperties.GetStarInLevel(GetStringLevel(), 1) == 0) {
			objStars[1].SetActive(false);
		}
		else {
			nbStars++;
		}
		if (SavedProperties.GetStarInLevel(GetStringLevel(), 2) == 0) {
			objStars[2].SetActive(false);
		}
		else {
			nbStars++;
		}
		if (SavedProperties.GetStarInLevel(GetStringLevel(), 3) == 0) {
			// Star 3 maps to objStars[0], while stars 1 and 2 use their own index.
			objStars[0].SetActive(false);
		}
		else {
			nbStars++;
		}
		if (nbStars == 3) {
			// Earning all three stars replaces the finished material set in Start with the gold
			// one.
			Bg.renderer.material = matLevelFinishedGold;
		}
	}
	
	public int	GetNumLevel() {
		return numLevel;	
	}
	
	public string GetStringLevel() {
		return LevelSelectManager.GetStringLevel(GetNumLevel());	
	}
}
