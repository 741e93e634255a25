/*
 * Enables the brick on its first projectile hit, takes it out of its parent group's list and
 * raises one GOLD or HIT1 enable event per activation.
 */
using UnityEngine;

public class Brick1Hit : BrickGoldable {

		public override void SetEnabled() {
				// The early return keeps the group removal, the particle and the event from
				// repeating.
				if (IsEnable ())
						return;

				base.SetEnabled ();
				if (transform.parent != null) {
						BrickGroup brickGroup = transform.parent.gameObject.GetComponent<BrickGroup> ();
						if (brickGroup) {
								brickGroup.RemoveBrick (this);
						}
				}
				GameObject brickOn = Instantiate (Resources.Load ("Particle/BrickOn"), transform.position, Quaternion.identity) as GameObject;
				// change color if gold and BrickHIT3
				if (IsGold ()) {
						brickOn.particleSystem.startColor = new Color (1, 0, 1, 1);
				}

				if(IsGold ())
						RaisedEnabled (BrickType.GOLD);
				else
						RaisedEnabled (BrickType.HIT1);
		}

		public override void ProjectileCollision() {
				base.ProjectileCollision ();
				if (GetNbTouched () == 1) {
						SetEnabled ();
				}
		}
}
