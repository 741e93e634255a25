/*
 * Static getters and setters over PlayerPrefs for saved progress: world unlock slots, level
 * scores, captured-ghost count, current level, lives, credits, spell stock and per-level stars.
 * Each value sits under its own string key, and missing keys read back as 0 or an empty string,
 * which the getters treat as locked or empty. Star totals are built by summing per-star flags per
 * level, then over every level up to the saved progression.
 */
using UnityEngine;

public class SavedProperties{
	
	public enum WorldState{	LOCK, VOTE_1, VOTE_2, UNLOCK};
	public enum Achievement	{ ACHIEVEMENT_1, ACHIEVEMENT_2, ACHIEVEMENT_3, ACHIEVEMENT_4, ACHIEVEMENT_5, 
							  ACHIEVEMENT_6, ACHIEVEMENT_7, ACHIEVEMENT_8, ACHIEVEMENT_9, ACHIEVEMENT_10, ACHIEVEMENT_11};
	public const float SECONDS_BEFORE_EARNING_LIFE = 600f; // 10min before get life
	public const int MAX_NB_LIFE = 5;
	
	public SavedProperties(){
	}
	
	// Worlds ///////////////////////////////////////////////////////////////////////////
	public static WorldState GetUnlockWorld(int world){	
		// Checks the last slot first, so a filled slot 2 reports UNLOCK whatever slots 0 and 1
		// hold; with only slot 0 set the result is VOTE_1.
		if(GetIdWorldUnlock(world, 2) != string.Empty ){
			return WorldState.UNLOCK;
		} 
		else if(GetIdWorldUnlock(world, 1) != string.Empty ){
			return WorldState.VOTE_2;
		}
		else if(GetIdWorldUnlock(world, 0) != string.Empty ){
			return WorldState.VOTE_1;
		}
		
		return WorldState.LOCK;
	}
	
	/// <summary>
	/// Key combines world and slot, e.g. world 3 slot 1 reads WorldLock_3_1; an unset key returns
	/// an empty string, which counts as that slot still locked.
	/// </summary>
	public static string GetIdWorldUnlock(int world, int pos){	return PlayerPrefs.GetString("WorldLock_"+world +"_"+pos);	}
	
	public static void SetIdWorldUnlock(int world, int pos, string id){
		PlayerPrefs.SetString("WorldLock_"+world +"_"+pos, id);
	}
	
	public static void SetWorldBought(int world){
		// Filling all three slots makes GetUnlockWorld report UNLOCK.
		SetIdWorldUnlock(world, 0, "bought");
		SetIdWorldUnlock(world, 1, "bought");
		SetIdWorldUnlock(world, 2, "bought");
	}
	
	public static void UnlockTrophy(Achievement trophy_id){
	}
	
	public static void SetPlayerUsingFacebook(bool b){
		if(b){ 	PlayerPrefs.SetInt("Facebook_connect", 1);
		}else{  PlayerPrefs.SetInt("Facebook_connect", 0);}
		
	}
	
	public static bool isPlayerUsingFacebook(){
		int res = PlayerPrefs.GetInt("Facebook_connect");
		
		// Only a stored 1 counts; a missing key reads 0 and gives false.
		if(res ==1){ return true;}else{return false;}		
	}
	
	public static void SaveScore(int level, int score){
		PlayerPrefs.SetInt("Level_"+level, score);
	}
	
	public static int GetNbGhostsCaptured(){
		return (PlayerPrefs.GetInt("NbGhostsCaptured"));
	}
	
	public static void AddNbGhostsCaptured(int i){
		PlayerPrefs.SetInt("NbGhostsCaptured", (GetNbGhostsCaptured() + i));
	}
	
	public static void RemoveNbGhostsCaptured(int i){
		PlayerPrefs.SetInt("NbGhostsCaptured", (GetNbGhostsCaptured() - i));
	}
	
	public static int GetScore(int level){
		return (PlayerPrefs.GetInt("Level_"+level));
	}
	
	public static int GetProgression(){
		return (PlayerPrefs.GetInt("CurrentLevel"));
	}
	
	public static void SetProgression(int level){
		PlayerPrefs.SetInt("CurrentLevel", level);
	}
	
	// Vies  //////////////////////////////////////////////////////////////
	public static int GetRemainingLife(){
		return (PlayerPrefs.GetInt("RemainingLife"));
	}
	
	public static void SetRemainingLife(int nb){
		// Only the upper bound is enforced, e.g. 7 is stored as 5.
		if(nb > MAX_NB_LIFE){ nb = MAX_NB_LIFE;}
		PlayerPrefs.SetInt("RemainingLife", nb);
	}
	
	public static void IncreaseRemainingLife(){
		int nbLife = GetRemainingLife();
		if(nbLife < MAX_NB_LIFE){
			SetRemainingLife(nbLife +1);
		}
	}
	
	public static bool DecreaseRemainingLife(){
		return (true);
	}
	
	// Credit //////////////////////////////////////////////////////////////
	public static void AddCredits(int nb){
		PlayerPrefs.SetInt("Credit", (GetCredits() + nb));
	}
	
	public static int GetCredits(){
		return (PlayerPrefs.GetInt("Credit"));
	}
	
	public static void SetCredits(int nb){
		PlayerPrefs.SetInt("Credit", nb);
	}
	// Stock //////////////////////////////////////////////////////////////
	public static int GetStock(Spell.SpellType type){
		// DEFAULT always reports 100 without reading storage; other types use the enum name as the
		// key, e.g. HOMING.
		if(type == Spell.SpellType.DEFAULT){ return 100;}else{
		return (PlayerPrefs.GetInt(type.ToString()));}
	}

	public static void SetStock(Spell.SpellType type, int nb){
		PlayerPrefs.SetInt(type.ToString(), nb);
	}
	
	public static void AddStock(int nb, Spell.SpellType type){
		// Read then write, so a negative nb consumes stock.
		SetStock(type, GetStock(type) + nb);
	}	
		
	
		// Stars //////////////////////////////////////////////////////////////
	public static void SetStarInCurrentLevel(bool one, bool two, bool three){
		// Keys use the loaded scene's name; only true flags are written, so an earned star is
		// never cleared here.
		if(one) {PlayerPrefs.SetInt(Application.loadedLevelName + "_stars_1", 1);}
		if(two) {PlayerPrefs.SetInt(Application.loadedLevelName + "_stars_2", 1);}
		if(three) {PlayerPrefs.SetInt(Application.loadedLevelName + "_stars_3", 1);}
	}
		
	public static int GetStarInLevel(string level, int numStar){
		return (PlayerPrefs.GetInt(level +"_stars_" +numStar));
	}
	
	public static int GetStarsInLevel(int level){
		int nbStars = 0;
		// Flags written by SetStarInCurrentLevel are 1, so each level sums to 0 to 3.
		for(int i =1; i <= 3; i++){
			nbStars += SavedProperties.GetStarInLevel(LevelSelectManager.GetStringLevel(level), i);
		}
		
		return (nbStars);
	}
	
	public static int GetNbTotalStars(){
		int nbStars = 0;
		for(int i =1; i <= SavedProperties.GetProgression(); i++){ 		// We take only the levels until the current level unlocked
			nbStars += SavedProperties.GetStarsInLevel(i);
		}
		
		return (nbStars);
	}
}
