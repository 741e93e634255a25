/*
 * Shows one spell type's stock and cost in text meshes: Start fills both labels, and AddStock
 * writes through SavedProperties and then refreshes the stock label.
 */
using UnityEngine;

public class SpellInfo : MonoBehaviour {
	public Spell.SpellType spellType;
	
	public TextMesh stockLabel;
	public TextMesh costLabel;
	
	// Use this for initialization
	void Start () {
		UpdateStockdisplay();
		costLabel.text = GetCost().ToString();
	}
	
	// Static for getting menu description and name of spell
	/////////////////////////////////////////////////////////////////////
	public string GetName(){
		switch(spellType){
		case Spell.SpellType.PASS_THROUGH: return Localisation.GetLoc("PASS_THROUGH_NAME");
		case Spell.SpellType.MULTI_BALL: 	 return Localisation.GetLoc("MULTI_BALL_NAME");
		case Spell.SpellType.GOLD_ONLY: 	 return Localisation.GetLoc("GOLD_ONLY_NAME");
		case Spell.SpellType.LARGE_TOUCH:  return Localisation.GetLoc("LARGE_TOUCH_NAME");
		case Spell.SpellType.BOMBER: 	 	 return Localisation.GetLoc("BOMBER_NAME");
		case Spell.SpellType.HOMING: 		 return Localisation.GetLoc("HOMING_NAME");
		default: 		 		 return "Unknwon";
		}
	}
	
	/// <summary>
	/// This cost table is separate from Spell.GetCost, e.g. MULTI_BALL costs 25 here but 50 on a
	/// Spell, so changing one leaves the other as is.
	/// </summary>
	public int GetCost(){
		switch(spellType){
		case Spell.SpellType.PASS_THROUGH: return 100;
		case Spell.SpellType.MULTI_BALL: 	 return 25;
		case Spell.SpellType.GOLD_ONLY: 	 return 50;
		case Spell.SpellType.LARGE_TOUCH:  return 35;
		case Spell.SpellType.BOMBER: 	 	 return 35;
		case Spell.SpellType.HOMING: 		 return 35;
		default: 		 		 	 return 0;
		}	
	}
	/// <summary>
	/// DEFAULT reads as 100 through SavedProperties.
	/// </summary>
	public int GetStock(){ return SavedProperties.GetStock(spellType); }
	public void AddStock(int nb){ 
		SavedProperties.AddStock(nb, spellType);
		UpdateStockdisplay();
	}
	
	private void UpdateStockdisplay(){
		// stockLabel is optional; without it the stock is still saved but not shown.
		if(stockLabel != null){
			stockLabel.text = GetStock().ToString();		
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
}
