/*
 * A spin-menu item for one spell type that shows its saved stock as the button label and greys
 * itself out when stock is empty, except for DEFAULT, which is never consumed. Stock lives in
 * SavedProperties, so DecreaseStock and AddStock write there and then refresh label and tint.
 * Static and instance lookups map the type to localisation keys for name and description and to a
 * fixed cost.
 */
using UnityEngine;

/*
	Base class for spell icon to get and use spell
*/
public class Spell : HorizSpinItem {
	public TextMesh textMesh;

	public enum SpellType {
		DEFAULT, 
		PASS_THROUGH,
		MULTI_BALL,
		GOLD_ONLY,
		LARGE_TOUCH,
		BOMBER,
		HOMING,
		UNKNOWN
	}
	
	/// <summary>
	/// UNKNOWN has no name, description or cost entry and reads its stock under the key UNKNOWN.
	/// </summary>
	public SpellType spellType = SpellType.UNKNOWN;
	
	/////////////////////////////////////////////////////////////////
	// ICS/Spell
	// Use this for initialization
	void Start () {
		UpdateStockDisplay();
		ReinitVisual();
	}
	
	void OnDestroy(){
		Debug.Log("Reinit");
		renderer.material.color = new Color(1, 1, 1, 1);
	}

	public void ReinitVisual(){
		// The empty case hides the stock label, while the other branch only restores the colour,
		// so a label hidden here stays hidden after stock is added.
		if(GetStock() < 1 &&  GetSpellType() != SpellType.DEFAULT){			
			textMesh.gameObject.SetActive(false);
			renderer.material.color = new Color( 0.2f, 0.2f, 0.2f, 1);
		}
		else{
			renderer.material.color = new Color(1, 1, 1, 1);	
		}
	}
	
	// Static for getting menu description and name of spell
	/////////////////////////////////////////////////////////////////////
	public static string GetDescription(SpellType type){
	
		switch(type){
		case SpellType.PASS_THROUGH: return Localisation.GetLoc("PASS_THROUGH_DESC");
		case SpellType.MULTI_BALL: 	 return Localisation.GetLoc("MULTI_BALL_DESC");
		case SpellType.GOLD_ONLY: 	 return Localisation.GetLoc("GOLD_ONLY_DESC");
		case SpellType.LARGE_TOUCH:  return Localisation.GetLoc("LARGE_TOUCH_DESC");
		case SpellType.BOMBER: 	 	 return Localisation.GetLoc("BOMBER_DESC");
		case SpellType.HOMING: 		 return Localisation.GetLoc("HOMING_DESC");
		default: 		 		 return "Unknwon";
		}
	}
	
	public string GetDescription(){
		return (GetDescription(spellType));
	}
	
	public string GetName(){
		switch(spellType){
		case SpellType.PASS_THROUGH: return Localisation.GetLoc("PASS_THROUGH_NAME");
		case SpellType.MULTI_BALL: 	 return Localisation.GetLoc("MULTI_BALL_NAME");
		case SpellType.GOLD_ONLY: 	 return Localisation.GetLoc("GOLD_ONLY_NAME");
		case SpellType.LARGE_TOUCH:  return Localisation.GetLoc("LARGE_TOUCH_NAME");
		case SpellType.BOMBER: 	 	 return Localisation.GetLoc("BOMBER_NAME");
		case SpellType.HOMING: 		 return Localisation.GetLoc("HOMING_NAME");
		default: 		 		 return "Unknwon";
		}
	}
	
	public int GetCost(){
		switch(spellType){
		case SpellType.PASS_THROUGH: return 100;
		case SpellType.MULTI_BALL: 	 return 50;
		case SpellType.GOLD_ONLY: 	 return 75;
		case SpellType.LARGE_TOUCH:  return 25;
		case SpellType.BOMBER: 	 	 return 50;
		case SpellType.HOMING: 		 return 25;
		default: 		 		 	 return 0;
		}	
	}
	
	/////////////////////////////////////////////////////////////////////
	public void UpdateStockDisplay(){
		// Requires a ButtonNav on the same GameObject.
		ButtonNav b = gameObject.GetComponent<ButtonNav>();
		b.SetLabel("" + GetStock());		
	}
	
	public SpellType GetSpellType(){ 	return (spellType);	}
	public void DecreaseStock(){	
		// DEFAULT is unlimited and is never decremented.
		if(GetSpellType() == SpellType.DEFAULT){ return;}
		
		// AddStock refreshes the label, then ReinitVisual greys the icon if stock reached zero.
		AddStock(-1);
		ReinitVisual();
	}
	
	public int GetStock(){ return SavedProperties.GetStock(GetSpellType()); }
	public void AddStock(int nb){ 
		SavedProperties.AddStock(nb, GetSpellType());
		UpdateStockDisplay();
	}
}
