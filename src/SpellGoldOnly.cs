/*
 * When selected, fades each listed non-gold material to quarter alpha; deselecting restores full
 * opacity.
 */
using UnityEngine;

public class SpellGoldOnly : Spell {
	public Material[] matAllExceptGold;
	
	public override void SetSelected(bool b){
		base.SetSelected(b);
		
		foreach(Material m in matAllExceptGold){
			if(b){m.color = new Color(1, 1, 1, 0.25f);}else{m.color = new Color(1, 1, 1, 1);}
		}
	}
}
