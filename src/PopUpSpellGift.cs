/*
 * A self-removing pop-up that appears on Start and, on its first Update, appends the description
 * of the spell type set through SetSpellType to its text.
 */
using UnityEngine;

public class PopUpSpellGift : PopUpBase {
	public TextMesh textDesc;
	private Spell.SpellType spellType;
	private bool bFirstInit = true;

	// Use this for initialization
	override protected void Start () {
		base.Start();
		
		autoRemove = true;
		StartAppear();
	}
	
	public void SetSpellType(Spell.SpellType type){ spellType = type;}
	
	// Update is called once per frame
	override protected void Update () {
		base.Update();

		
		if(bFirstInit){
			textDesc.text += Spell.GetDescription(spellType);
			bFirstInit = false;
		}
	}
}
