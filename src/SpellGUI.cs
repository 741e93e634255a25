using UnityEngine;
using System.Collections;

public class SpellGUI : MonoBehaviour {
	public Material[] matLinkToGoldOnly;
	// Use this for initialization
	void Start () {
		transform.position = new Vector3(CamUtils.GetLeftViewPos(), CamUtils.GetBottomViewPos(), transform.position.z);
		transform.localScale = new Vector3(CamUtils.GetHeight() * 0.135f, CamUtils.GetHeight() * 0.135f ,1);
		
		ButtonMgr.AddListener(new ButtonHandler (buttonEvent));
		LevelManager.GetInstance().EndTurn += OnLevelEndTurn;
	}
	
	void OnDestroy(){
		
		SetEnableGoldOnly(false);
		
	}
	
	void OnLevelEndTurn(System.Object o, int e){
		ManageGoldOnly();
	}
	
	public void buttonEvent(Button button){
		if(button.gameObject.GetComponent<Spell>() != null){ // le bouton appuyé correspond à un sort
			Debug.Log("Clic sur "+ button.name +"Stock:" + button.GetComponent<Spell>().GetStock());
			// Si 0 sorts gérer
			if(button.GetComponent<Spell>().GetStock() <= 0){ 
				// An empty spell cannot stay selected, so the selection moves to the previous
				// spell with stock.
				MoveSelectionUp();
			}
			
			// Si le projectile est en action pas de modif de l'affichage
			if(LevelManager.GetInstance().IsOkToShootProjectile()){ 
				ManageGoldOnly();
			}
		}
	}
	
	private IEnumerator WaitEndOfTurnToMove(){
		// Polls every quarter second until shooting is allowed again, so the selection never
		// changes mid-turn.
		while(! LevelManager.GetInstance().IsOkToShootProjectile()){
			yield return new WaitForSeconds(0.25f);
		}
		
		MoveSelectionUp();
	}
	
	
	// This function subtract one spell of the currenly selected spell with stock > 0
	public void DecreaseCurrentSpellStock(){
		if(ButtonMgr.GetCurrentButtonInSelection() == null){ Debug.Log("GetCurrent button in selection is Null !!");return;}
		
		if(ButtonMgr.GetCurrentButtonInSelection().GetComponent<Spell>() != null){
			ButtonMgr.GetCurrentButtonInSelection().GetComponent<Spell>().DecreaseStock();
		}
		
		// Gestion si le bouton est encore appuyé on attend la fin du niveau pour changer la sélection
		if(SavedProperties.GetStock(GetSpellSelected()) < 1 && GetSpellSelected() != Spell.SpellType.DEFAULT){
			StartCoroutine(WaitEndOfTurnToMove());
		}
	}// DecreaseCurrentSpellStock

	protected void MoveSelectionUp(){
		ButtonMgr.SetPreviousButtonInSelection();
		
		// Skips spells with no stock; DEFAULT always stops the loop, so it must be reachable or
		// this never ends.
		while(GetSpellSelected()!= Spell.SpellType.DEFAULT && SavedProperties.GetStock(GetSpellSelected()) <= 0){
			ButtonMgr.SetPreviousButtonInSelection();
		}
		
		ManageGoldOnly();		
	}
	
	public void MoveSelectionDown(){
		ButtonMgr.SetNextButtonInSelection();
		
		while(GetSpellSelected()!= Spell.SpellType.DEFAULT && SavedProperties.GetStock(GetSpellSelected()) <= 0){
			ButtonMgr.SetNextButtonInSelection();
		}	
		
		ManageGoldOnly();					
	}
	
	void Update () {
		// Selection input is ignored while any popup is shown.
		if(PopUpBase.GetCurrent() != null){ return;}
		
		if(InputMgr.IsButtonSelectUp()){ MoveSelectionUp();
		}else if(InputMgr.IsButtonSelectDown()){ MoveSelectionDown();}
	}
	
	// GUI visual stuff
	// Gold Only case ////////////////////////////////////////////////
	private void ManageGoldOnly(){
		if(GetSpellSelected() == Spell.SpellType.GOLD_ONLY){
			SetEnableGoldOnly(true);
		}else{
			SetEnableGoldOnly(false);
		}
	} // ManageGoldOnly
	
	// Add disabled alpha color to materials link to gold_only spell
	private void SetEnableGoldOnly(bool b){
		if(b){
			for(int i=0; i < matLinkToGoldOnly.Length; i++){
				// Materials are shared assets, so these colours stay changed until reset;
				// OnDestroy restores them.
				matLinkToGoldOnly[i].color = new Color(1, 1, 1, 0.5f);
			}
		}else{
			for(int i=0; i < matLinkToGoldOnly.Length; i++){
				matLinkToGoldOnly[i].color = new Color(1, 1, 1, 1);			
			}
		}
	}// SetEnableGoldOnly
	
	
	public Spell.SpellType GetSpellSelected(){
		if(ButtonMgr.GetCurrentButtonInSelection() == null){ Debug.Log("GetCurrentButtonInSelection is null"); return Spell.SpellType.DEFAULT;}
		
		// Button ids 1 to 7 map to spell types; any other id is treated as DEFAULT.
		switch(ButtonMgr.GetCurrentButtonInSelection().GetId()){
			case 1: return Spell.SpellType.DEFAULT;
			case 2: return Spell.SpellType.GOLD_ONLY;
			case 3: return Spell.SpellType.HOMING;
			case 4: return Spell.SpellType.LARGE_TOUCH;
			case 5: return Spell.SpellType.MULTI_BALL;
			case 6: return Spell.SpellType.BOMBER;
			case 7: return Spell.SpellType.PASS_THROUGH;
		}
		
		return Spell.SpellType.DEFAULT;
	}
}
