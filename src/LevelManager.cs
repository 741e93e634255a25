/*
 * Runs one level as a state machine. Setup spawns walls, HUD, background, music and helpers,
 * places random gold and moves to BEGIN_TURN. There, a released click fires the cannon into
 * IN_TURN. Once every registered projectile has been removed the turn ends and one shot is spent,
 * leading to LOSE when none are left or to END_TURN, which waits for brick destruction before
 * returning to BEGIN_TURN. SetWinner jumps to WINNER once. The component is found through the main
 * camera, and Start stores the camera size and position as statics that other objects read.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Root of the Level Logic
/// </summary>
public class LevelManager : MonoBehaviour
{
    //Event qui signale la fin du tour
    public event EventHandler EndTurn;
    public event EventHandler EndSetup;
	public event EventHandler InTurn;
	public event EventHandler eventLevelWinner;
    private TrajectoryCannon cannon;

    /// <summary>
    /// UpdateInTurn ends a turn only when this list is empty, so each fired projectile must be
    /// registered and later removed through RemoveProjectile.
    /// </summary>
    private List<Projectile> projectileList = new List<Projectile>();
    public enum LevelState
    {
        START, SETUP, BEGIN_TURN, IN_TURN, END_TURN, WINNER, LOSE, UNKNOWN
    }
    
	/// <summary>
	/// Shots left. Reaching exactly zero at the end of a turn loses the level unless it is already
	/// won.
	/// </summary>
	public int		nbProjectiles = 10;
	public int		nbGold = 10;
	
	private SpellGUI	spellGUI;
	private ProjectilesHUD projectileHUD;
	/// <summary>
	/// Set in Start before the first Advance, so GhostBox and GetFinalGhostPos can read them during
	/// setup.
	/// </summary>
	private static float initialCamSize;
	private static Vector3 initialCamPos;

    private FiniteStateMachine<LevelState> mLevelFSM;
	
	private TargetMgr		targetMgr;
	private MenuInGame		menuInGame;
	
	private bool			bWinner = false;
	
	private GameObject		audio;
	
	public static bool isGameInPause() {
		// Any time scale below 0.05 counts as paused, including heavy slow motion and not just a
		// full stop.
		if (Time.timeScale < 0.05f) {
			return true;	
		}
		return false;
	}
	
	public static float GetInitialCamSize() {
		return initialCamSize;
	}
	
	public static Vector3 GetInitialCamPos() {
		return initialCamPos;
	}
	
	// return ghost final position;
	public static Vector3 GetFinalGhostPos() {
		// x sits 0.6 × size × CamUtils.GetRatio() left of the initial camera, and y sits 0.63 ×
		// size above it. With size 5 that is 3.15 above.
		return new Vector3(GetInitialCamPos().x - GetInitialCamSize() * CamUtils.GetRatio() * 0.6f, GetInitialCamPos().y + GetInitialCamSize() * 0.63f, 0);
	}
	
	public SpellGUI GetSpellGUI() {
		return spellGUI;	
	}
	
	public static LevelManager GetInstance() {
		// Requires this component on the main camera; GetComponent gives null otherwise.
		// GetTargetMgr has the same requirement.
		return Camera.main.gameObject.GetComponent<LevelManager>();
	}
	
	void	Awake() {
		// Awake runs before Start, so bricks are reset before setup places gold.
		BrickMgr.GetInstance().ReInit();	
	}
	
	public static TargetMgr		GetTargetMgr() {
		return Camera.main.gameObject.GetComponent<LevelManager>().targetMgr;	
	}
	
	void Start()
    {
        mLevelFSM = new FiniteStateMachine<LevelState>();
        mLevelFSM.Initialise(LevelState.START);
        // Chain: START, SETUP, BEGIN_TURN, IN_TURN. IN_TURN leads to END_TURN, LOSE or WINNER, and
        // END_TURN and LOSE return to BEGIN_TURN. WINNER has no exit.
        mLevelFSM.AddTransition(LevelState.START, LevelState.SETUP, onInitSetUpLevel, onUpdateSetUpLevel, onEndSetUpLevel);
        mLevelFSM.AddTransition(LevelState.SETUP, LevelState.BEGIN_TURN, null, InputMgr, null);
        mLevelFSM.AddTransition(LevelState.BEGIN_TURN, LevelState.IN_TURN, null, UpdateInTurn, null);
        mLevelFSM.AddTransition(LevelState.IN_TURN, LevelState.END_TURN, null, UpdateEndTurn, null);
        mLevelFSM.AddTransition(LevelState.END_TURN, LevelState.BEGIN_TURN, null, InputMgr, null);
        mLevelFSM.AddTransition(LevelState.IN_TURN, LevelState.LOSE, onInitLose, null, null);
        mLevelFSM.AddTransition(LevelState.LOSE, LevelState.BEGIN_TURN, null, InputMgr, null);
		mLevelFSM.AddTransition(LevelState.IN_TURN, LevelState.WINNER, null, null, null);
		mLevelFSM.AddTransition(LevelState.BEGIN_TURN, LevelState.WINNER, null, null, null);
		mLevelFSM.AddTransition(LevelState.END_TURN, LevelState.WINNER, null, null, null);
		
		Time.timeScale = LevelSelectManager.GetDefaultTimeScale();
		// TargetMgr uses this fixed depth to project the mouse onto world z = 0.
		Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, -100.0f);
		initialCamSize = Camera.main.orthographicSize;
		initialCamPos = Camera.main.transform.position;
		// Advanced last, so the statics above are ready when setup spawns objects.
		mLevelFSM.Advance(LevelState.SETUP);                       
    }
	
	public LevelState GetCurrentLevelState() {
		return mLevelFSM.GetState();
	}
	
	IEnumerator			CreateEndLevelWinner() {
		Debug.Log ("Thread CreateEndLevelWinner");
		// WaitForSeconds counts scaled time, so slowed time stretches both delays.
		yield return new WaitForSeconds(5);
		cannon.transform.parent.gameObject.animation.Play();
		yield return new WaitForSeconds(1.5f);
		Instantiate(Resources.Load("HUD/MenuWinner"));
	}
	
	public void		SetWinner() {
		// Repeat calls return here, so the event, fade and coroutine run once per level.
		if (bWinner) {
			return;	
		}
		bWinner = true;
		mLevelFSM.Advance(LevelState.WINNER);
		if (eventLevelWinner != null) {
			eventLevelWinner(null, 0);
		}
		
		// Needs the audio object made in SetUpAudio, so this must follow setup.
		audio.GetComponent<FadeAudio>().SetFadeOut();
		StartCoroutine(CreateEndLevelWinner());
		
	}
	
	public bool IsWinner() {
		if (mLevelFSM.GetState() == LevelState.WINNER)
			return true;
		return false;
	}
	
	public bool IsLoser() {
		if (mLevelFSM.GetState() == LevelState.LOSE)
			return true;
		return false;
	}

	public void		RegisterProjectile(Projectile projectile) {
		projectileList.Add(projectile);
	}

	public void		RemoveProjectile(Projectile projectile) {
		projectileList.Remove(projectile);
        Destroy(projectile.gameObject);
    }
	
	public void		RegisterCannon(TrajectoryCannon _cannon) {
		cannon = _cannon;
	}

	public bool		IsOkToShootProjectile() {
		if (isGameInPause()) { 
			return false;
		}
		if (HorizSpin.IsDragging()) {
			return false;	
		}
		if (cannon.isCannonShot()) {
			return false;
		}

		if (Time.timeSinceLevelLoad > 1.0f) {
			return true;
		}
		if (bWinner) {
			return false;
		}
		return false;
	}
	
	// HUD SECTION
	
	private void	SetUpWalls() {
		Instantiate(Resources.Load("Walls"));	
	}
	
	private void	SetUpHUD() {
		Instantiate(Resources.Load("HUD/LeftPanel"));	
		GameObject spellHUD = (GameObject) Instantiate(Resources.Load("Spell/SpellHUD"));
		spellGUI = spellHUD.GetComponent<SpellGUI>();
		GameObject projectilesHUD = (GameObject) Instantiate(Resources.Load("HUD/Projectile"));
		projectileHUD = projectilesHUD.GetComponent<ProjectilesHUD>();
		Vector3 posBack = new Vector3(Camera.main.transform.position.x + CamUtils.GetCameraWidth(),
										-CamUtils.GetCameraHeight() + Camera.main.transform.position.y,
										-2.5f);
		GameObject back = (GameObject) Instantiate(Resources.Load("HUD/Back"), posBack, Quaternion.identity);
		menuInGame = back.GetComponent<MenuInGame>();
		// Scaled by a quarter of the camera height times the prefab scale, then placed from camera
		// width and height; this replaces the position given to Instantiate.
		back.transform.localScale = new Vector3(CamUtils.GetCameraHeight() / 4 * back.transform.localScale.x,
												CamUtils.GetCameraHeight() / 4 * back.transform.localScale.y,
												1.0f);
		back.transform.position = new Vector3(Camera.main.transform.position.x + CamUtils.GetWidth() / 1.89f - back.transform.localScale.x,
										Camera.main.transform.position.y - CamUtils.GetHeight() / 2.6f - back.transform.localScale.y, 0);
		
		Instantiate(Resources.Load("GhostBox"));
	}
	
	private void SetUpBg() {
		int numLevel = GetCurrentLevel();
		
		// Levels 1–19 use Bg_02, 20–39 Bg_01, 40–59 Bg_03, 60–79 Bg_04, and 80 up Bg_05. For
		// example, level 45 gets Bg_03.
		if (numLevel > 79) {
			Instantiate(Resources.Load("Level/Bg_05"));	
		}
		else if (numLevel > 59) {
			Instantiate(Resources.Load("Level/Bg_04"));	
		}
		else if (numLevel > 39) {
			Instantiate(Resources.Load("Level/Bg_03"));	
		}
		else if (numLevel > 19) {
			Instantiate(Resources.Load("Level/Bg_01"));	
		}
		else {
			Instantiate(Resources.Load("Level/Bg_02"));	
		}
	}
	
	private void		SetUpAudio() {
		int numLevel = GetCurrentLevel();
		
		// Uses the same level bands, Stage1 to Stage5. The object is always kept for the winner
		// fade but plays only when music is on.
		if (numLevel > 79) {
			audio = (GameObject) Instantiate(Resources.Load("Audio/Stage5"));	
		}
		else if (numLevel > 59) {
			audio = (GameObject) Instantiate(Resources.Load("Audio/Stage4"));	
		}
		else if (numLevel > 39) {
			audio = (GameObject) Instantiate(Resources.Load("Audio/Stage3"));	
		}
		else if (numLevel > 19) {
			audio = (GameObject) Instantiate(Resources.Load("Audio/Stage2"));	
		}
		else {
			audio = (GameObject) Instantiate(Resources.Load("Audio/Stage1"));	
		}		
		if (FXManager.IsMusicOn())
			audio.GetComponent<AudioSource>().Play();
	}

    private void onInitSetUpLevel() {	
		initialCamSize = Camera.main.orthographicSize;
		SetUpWalls();
		SetUpHUD();
		SetUpBg();
		SetUpAudio();
		Instantiate(Resources.Load("CustomTime"));
		Instantiate(Resources.Load("HUD/Score"));
        Instantiate(Resources.Load("FadeScreenOn"));
		// targetMgr is set only here, so GetTargetMgr returns null before setup.
		targetMgr = ((GameObject)(Instantiate(Resources.Load("Target")))).GetComponent<TargetMgr>();
		gameObject.AddComponent<FXManager>();
    }

    private void onUpdateSetUpLevel() {
		BrickMgr.GetInstance().SetUpRandomGold(nbGold);
		mLevelFSM.Advance(LevelState.BEGIN_TURN);
    }

    private void onEndSetUpLevel() {
        if(EndSetup != null)
            EndSetup(this, 1);
        else
            Debug.Log("End Setup is NULL");
    }

    private void onInitLose() {
        Instantiate(Resources.Load("HUD/MenuLose"));
		SavedProperties.UnlockTrophy(SavedProperties.Achievement.ACHIEVEMENT_11);
    }

    public bool isProjectileSleeping()
    {
        // Starts true, so an empty list counts as sleeping.
        bool ret = true;

        foreach(Projectile projectile in projectileList)
        {
            if (projectile.gameObject.rigidbody2D.IsSleeping() == false)
                ret = false;
        }
        return ret;
    }
	
    private void InputMgr() {
        // Press and release are separate branches, so a frame with both handles only the press.
        // Physics.Raycast hits only 3D colliders.
        if (Input.GetMouseButtonDown(0)) {
			RaycastHit hit;
        	hit = new RaycastHit();
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit)) {
				MenuInGame menu = hit.transform.gameObject.GetComponent<MenuInGame>();
				if (menu != null && Time.timeScale > 0.01f) {
					menu.OnClick();
				}
			}
        }
		// Click on Spell icon ?
        else if (Input.GetMouseButtonUp(0)) {  
			if (IsOkToShootProjectile()) {
				RaycastHit hit;
				hit = new RaycastHit();
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				// A release fires unless the ray hits an object carrying a Spell. Releasing over
				// nothing also fires.
				if (Physics.Raycast(ray, out hit)) {
					Spell spell = hit.transform.gameObject.GetComponent<Spell>();
					if (spell == null) {
						ShotCannonProjectile();
					}
				}
				else {
					ShotCannonProjectile();
				}
            }
        }
    }
	
	private void		ShotCannonProjectile() {
        cannon.CannonShot();
        mLevelFSM.Advance(LevelState.IN_TURN);
        if(InTurn != null)
            InTurn(this, 0);
	}

    private void UpdateBeginTurn() {
        InputMgr();
    }

    private void UpdateInTurn() 
    {
		// Ends the turn once the cannon has fired and every registered projectile is gone.
		if (projectileList.Count == 0 && cannon.isCannonShot() == true) {
			InitEndTurn();
        }
        InputMgr();
    }
	
	
	// Player Accept to continue to play
	public void PlayerBuyContinue() {
		// Adds three shots, then returns to BEGIN_TURN, the only state reachable from LOSE.
		IncreaseNbProjectiles();
		IncreaseNbProjectiles();
		IncreaseNbProjectiles();
		mLevelFSM.Advance(LevelState.BEGIN_TURN);	
	}
	
    private void InitEndTurn() {
        // Raised without a null check, so a listener must be attached before the first turn ends.
        EndTurn(this, 0);
		DecreaseNbProjectiles();
		Debug.Log("Fin de tour");
		// With 1 shot left, the decrement gives 0 and LOSE. Once won, neither branch runs and the
		// state stays.
		if (GetNbProjectiles() == 0 && !bWinner) {
			mLevelFSM.Advance(LevelState.LOSE);
		}
		else if (!bWinner) {
            //This phase waits the Projectile Manager reinits (removing all projectiles
            //from the previous play)      
            mLevelFSM.Advance(LevelState.END_TURN);
        }
    }

    private void UpdateEndTurn() {
		// Checked each frame; the cannon reloads only after BrickMgr finishes destroying bricks.
		if (BrickMgr.GetInstance().isDestroyingBrickToDelete() == false)
        {
            cannon.ReInit();
            mLevelFSM.Advance(LevelState.BEGIN_TURN);
		}
	}
	
	private void UpdateWinner () {
		
	}
	
	//MONO BEHAVIOUR SECTION
	
	void Update()
    {
        mLevelFSM.Update();
    }
	
	public int GetCurrentLevel() {
		string numLevelStr = Application.loadedLevelName;
		
		// Drops the first six characters of the scene name and parses the rest. Unparsable text
		// gives 1, and a name shorter than six characters makes Remove throw.
		numLevelStr = numLevelStr.Remove(0,6);
		int numLevel;
		if (int.TryParse(numLevelStr, out numLevel) == false) {
			return 1;	
		}
		else {
			return numLevel;
		}
	}
	
	public void		SaveProgress() {
		SavedProperties.AddNbGhostsCaptured(Score.GetInitialNbGold());

		// A stored 0, which is also the default for a missing key, is read as level 1.
		int nClearLevel = PlayerPrefs.GetInt("CurrentLevel");
		if (nClearLevel == 0) {
			nClearLevel = 1;	
		}
		int nCurrentLevel = GetCurrentLevel();
		
		// Trophies for levels 1, 19, 39, 59, 79 and 100.
		if (nCurrentLevel == 1) {
			SavedProperties.UnlockTrophy(SavedProperties.Achievement.ACHIEVEMENT_1);
		}
		else if (nCurrentLevel == 19) {
			SavedProperties.UnlockTrophy(SavedProperties.Achievement.ACHIEVEMENT_2);
		}
		else if (nCurrentLevel == 39) {
			SavedProperties.UnlockTrophy(SavedProperties.Achievement.ACHIEVEMENT_3);
		}
		else if (nCurrentLevel == 59) {
			SavedProperties.UnlockTrophy(SavedProperties.Achievement.ACHIEVEMENT_4);
		}
		else if (nCurrentLevel == 79) {
			SavedProperties.UnlockTrophy(SavedProperties.Achievement.ACHIEVEMENT_5);
		}
		else if (nCurrentLevel == 100) {
			SavedProperties.UnlockTrophy(SavedProperties.Achievement.ACHIEVEMENT_6);
		}
		
		if (BrickMgr.GetInstance().IsAllClear()) {
			SavedProperties.UnlockTrophy(SavedProperties.Achievement.ACHIEVEMENT_8);	
		}
		
		// Progression advances only when the cleared level is the furthest unlocked one.
		if (nCurrentLevel == nClearLevel) {
			SavedProperties.SetProgression(nCurrentLevel + 1);
		}
		if (SavedProperties.GetScore(nCurrentLevel) < Score.GetScore()) {
			SavedProperties.SaveScore(nCurrentLevel, Score.GetScore());
			SpinPlayerScore.Reinit();
		}
		SavedProperties.IncreaseRemainingLife();
		// The three stars are: won, no spell used, and all bricks clear. GetNbStars counts the
		// same three.
		SavedProperties.SetStarInCurrentLevel(bWinner, !Score.HasUsedSpell(), BrickMgr.GetInstance().IsAllClear());
		Debug.Log("Star Winner :"+bWinner+ " /Star NoSpell:"+ Score.HasUsedSpell() + " /Star All Clear:"+BrickMgr.GetInstance().IsAllClear());
	}
	
	// Return number of stars won this level
	public int		GetNbStars() {
		int nbStars = 0;
		if (bWinner)
			nbStars++;
		if (!Score.HasUsedSpell())
			nbStars++;
		if (BrickMgr.GetInstance().IsAllClear()) 
			nbStars++;		
		
		return nbStars;
	}
	
	public string		GetScore() {
		return Score.GetScore().ToString();	
	}
	
	public string		GetBonus() {
		return Score.GetBonusLife().ToString();	
	}
	
	public int	GetNbProjectiles() {
		return nbProjectiles;	
	}
	
	public void		IncreaseNbProjectiles() {
		nbProjectiles++;
		projectileHUD.SetNbProjectiles(nbProjectiles);
	}
	
	public void		DecreaseNbProjectiles() {
		// There is no lower bound here, and InitEndTurn checks for exactly zero. Both counters
		// refresh the HUD from SetUpHUD.
		nbProjectiles--;
		projectileHUD.SetNbProjectiles(nbProjectiles);
	}
}
