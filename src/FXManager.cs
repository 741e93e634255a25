/*
 * Plays sounds through static methods that use whichever instance last ran Start. It plays pooled
 * hit sounds, a gold hit and box sounds, and it stores the FX and music switches in PlayerPrefs.
 * Until Start has set main, every Play method returns silently, as it also does when FX are off.
 * Each hit raises the pitch of the next pooled source, and the end of a turn brings it back down.
 */
using UnityEngine;

public class FXManager : MonoBehaviour
{
	// 1 heavy NB_HIT_SOUND
	// it would be great if it would be at 20 heavy NB_HIT_SOUND but unfortunately unity limit the max number of audio source (~32)
	// 5 is but with 1 heavy NB_HIT_SOUND, we can confortably add 5 music
	private const int NB_HIT_SOUND_POOL = 5; 

	private static FXManager main;

	private GameObject[] hitSound;
	private GameObject hitGoldSound;
	private int nbHitSoundPlayed;
	private int currentHitSoundToPlay;

	private GameObject openBoxSound;
	private GameObject closeBoxSound;

	/// <summary>
	/// -1 means the value has not yet been read from PlayerPrefs. After that the cached 0 or 1 is
	/// used, and the Set methods update both the cache and PlayerPrefs.
	/// </summary>
	static int FXOn = -1;
	static int MusicOn = -1;
	public static bool IsFXOn(){
		if (FXOn == -1)
			FXOn = PlayerPrefs.GetInt ("FX_ON");
		if (FXOn == 0)
			return false;
		else
			return true;
	}
	
	public static bool IsMusicOn(){
		if (MusicOn == -1)
			MusicOn = PlayerPrefs.GetInt ("MUSIC_ON");
		if (MusicOn == 0)
			return false;
		else
			return true;
	}

	public static void SetFXEnable(bool b){
		if (b) {
			FXOn = 1;
			PlayerPrefs.SetInt ("FX_ON", 1);
		} else {
			FXOn = 0;
			PlayerPrefs.SetInt ("FX_ON", 0);
		}
	}

	public static void SetMusicEnable(bool b){
		if (b) {
			MusicOn = 1;
			PlayerPrefs.SetInt ("MUSIC_ON", 1);
		} else {
			MusicOn = 0;
			PlayerPrefs.SetInt ("MUSIC_ON", 0);
		}
	}

	/************************************ MONOBEHAVIOR ********************************************************************/

	void Start(){
		main = this;
		hitSound = new GameObject[NB_HIT_SOUND_POOL];
		for (int i = 0; i < NB_HIT_SOUND_POOL; ++i) {
			hitSound[i] = Instantiate (Resources.Load ("Audio/Hit")) as GameObject;
		}
		hitGoldSound = Instantiate (Resources.Load ("Audio/HitGold")) as GameObject;
		currentHitSoundToPlay = 0;
		// The counter starts at 1, so the first raised pitch is 1.05946 squared.
		nbHitSoundPlayed = 1;
		LevelManager.GetInstance ().EndTurn += new EventHandler (OnLevelEndTurn);

		openBoxSound = Instantiate (Resources.Load ("Audio/OpenBox")) as GameObject;
		closeBoxSound = Instantiate (Resources.Load ("Audio/CloseBox")) as GameObject;
	}

	/************************************ CLASS ********************************************************************/
	GameObject GetCurrentHitSound(){
		return this.hitSound [this.currentHitSoundToPlay];
	}
	
	void IncreaseHitSoundPool(){
		// Cycles through slots 0 to 4 so five sources can overlap; the sixth hit reuses slot 0.
		this.currentHitSoundToPlay = (this.currentHitSoundToPlay + 1) % NB_HIT_SOUND_POOL;
	}
	
	/************************************ STATIC ********************************************************************/
	public static void PlayHit(int nb){
		if (FXManager.main == null || !IsFXOn())
			return;
		FXManager.main.GetCurrentHitSound ().audio.Play ();
		FXManager.main.IncreaseHitSoundPool ();
		FXManager.main.nbHitSoundPlayed ++;
		// The pitch is set on the next source to play, not on the one just played. After the first
		// hit of a turn, the next hit plays at 1.05946^2, about 1.12.
		FXManager.main.GetCurrentHitSound ().audio.pitch = Mathf.Pow (1.05946f, FXManager.main.nbHitSoundPlayed);
	}

	public static void PlayGoldHit(){
		if (FXManager.main == null || !IsFXOn())
			return;
		FXManager.main.hitGoldSound.audio.Play ();
		// Uses the hit counter without advancing it, and the pitch only applies to the next gold
		// hit.
		FXManager.main.hitGoldSound.audio.pitch = Mathf.Pow (1.05946f, FXManager.main.nbHitSoundPlayed);
	}

	public static void PlayOpenBox(){
		if (FXManager.main == null || !IsFXOn())
			return;
		if (FXManager.main.openBoxSound != null)
			FXManager.main.openBoxSound.audio.Play ();
	}

	public static void PlayCloseBox(){
		if (FXManager.main == null || !IsFXOn())
			return;
		if (FXManager.main.closeBoxSound != null)
			FXManager.main.closeBoxSound.audio.Play ();
	}


	/************************************ EVENT ********************************************************************/
	void OnLevelEndTurn(UnityEngine.Object o, int e){
		this.nbHitSoundPlayed = 1;
		// Only the slot due next needs resetting, since PlayHit sets each later slot's pitch just
		// before that slot becomes current.
		FXManager.main.GetCurrentHitSound ().audio.pitch = 1;
	}
}
