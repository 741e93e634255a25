using UnityEngine;

public class BrickGoldable : Brick {
	private const int layerGold = 13; // UnityLayer for Gold Brick
	// Material with Gold Brick
	public Material matEnabledGold;
	public Material matDisabledGold;
	// set to true if the gold prefab is dragged to the level
	public bool alreadyGold = false;

	/************************************ MONOBEHAVIOR ********************************************************************/
	// Use this for initialization
	public override void Start () {
			// Made gold before base.Start, so BrickMgr registers the brick in the gold list.
			if (alreadyGold)
				SetGold ();
			base.Start ();
			// base.Start resets the layer to non-gold, so the gold layer is set again here.
			if(alreadyGold)
				this.gameObject.layer = layerGold;
	}

	/************************************ CLASS ********************************************************************/
	public override void SetGold() {
			base.SetGold ();
			// Swaps in the gold materials and shows the unlit one at once.
			this.matDisabled = matDisabledGold;
			this.renderer.material = matDisabled;
			this.matEnabled = matEnabledGold;
	}
	
	public override bool IsGoldable () {
			return true;
	}

	public override BrickType GetBrickType () {
			if (IsGold ())
					return BrickType.GOLD;
			return BrickType.HIT1;
	}
}
