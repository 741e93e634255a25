/*
 * Holds one identifier and score pair, both set together through SetScore.
 */
using UnityEngine;

public class LevelScoreData {
	private string id;
	private int score;
	
	public int GetScore(){ return(score);}
	public string GetId(){ return(id);}
	
	public void SetScore(string _id, int _score){ id = _id; score = _score;}
}
