using UnityEngine;
using System.Collections.Generic;

public class SpinPlayerScore : HorizSpin {	
	
	protected static bool greaterFirst = true;
	
	/// <summary>
	/// Static, so cached scores survive scene loads until Reinit clears them.
	/// </summary>
	private static Dictionary<int, List<LevelScoreData> > dicScore;
	
	public GameObject loading;
	public GameObject spinItemPlayerScore;
	
	public StartLevel startLevel;
	
	protected override void Start(){
		itemWidthRatio = 0.75f; // Les items prennent 75% de la largeur de l'ecran
		itemHeightRatio = 0.5f; // Les items prennent 50% de la hauteur de l'ecran
		
		isFix = false;	// Les items ne peuvent pas changer de taille
		isSpring = true; // Le widget applique une physique basique au scroll des items
		posSpin = enumPosSpin.NONE; // Le widget n'est pas centré à l'écran
		oneSelectOnly = false; // Les items ne peuvent être selectionnés indépendamment
		
		
		// Only created when missing, so scores already cached survive a fresh Start.
		if(dicScore == null){
			dicScore = new Dictionary<int, List<LevelScoreData>>();
		}

		Debug.Log("Before begin");
		base.Start();
	}
	
	public static void Reinit(){
		if(dicScore != null){
			dicScore.Clear();
		}
		
		// Set to null after clearing so the next Start builds a new dictionary.
		dicScore = null;
	}
	
	private GameObject InstantiateUnknown() { return (GameObject)Instantiate(Resources.Load("Spell/Unknown"));}
	
	public override GameObject InstantiateVisualSelectedItem() {
		return (new GameObject("VisualSelected"));
	}
	
	virtual protected string GetStringToDisplayFromScore(int _score){
		return (_score.ToString());
	}
	
	public override GameObject InstantiateGameObjectForItem(int pos){
		GameObject newObj = (GameObject)Instantiate(spinItemPlayerScore);
		
		return (newObj);
	}
	
	public override void OnItemSelect(HorizSpinItem item){
	}
	
	//////////////////////// UPDATE ///////////////////////////////////////
	protected override void Update(){
		base.Update ();
	}
	
	///////////////////// Tri Fusion ////////////////////////////////////////
	static int CompareByScore(LevelScoreData x, LevelScoreData y){ 
		// Nulls sort before any entry, whatever greaterFirst is.
		if(x == null){
			if(y == null){ return 0; }
			else {return -1;}
		}else{
			if(y == null){return 1;}
		}
				
		int xScore = x.GetScore();
		int yScore = y.GetScore();
			
		if(xScore == yScore){
			return 0;
		}else if(xScore < yScore){
			// With greaterFirst true a lower score sorts later, giving highest first.
			if(greaterFirst){ return 1;
			}else{return -1;}
		}else{
			if(greaterFirst){ return -1;
			}else{ return 1;}
		}
	}

}
