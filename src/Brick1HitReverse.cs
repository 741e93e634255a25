/*
 * A one-hit brick that toggles: odd hit counts enable it and even counts disable it, and a hit
 * less than 0.5 s after the last counted one is ignored. Disabling puts it back in its parent
 * group and raises a disable event, so BrickMgr moves it out of the delete list. If a projectile
 * rests on it for more than 1.5 s while it is disabled, it is enabled and stops toggling.
 */
using UnityEngine;

public class Brick1HitReverse : Brick1Hit {
		private float contactTime = 0;
		private float timeSinceLastReverse;
		private bool stopReversing = false;

		public GameObject visualReverseToInstantiate;
		private GameObject visualReverse;

		/************************************ MONOBEHAVIOR ********************************************************************/
		public override void Start () {
				base.Start ();
				this.visualReverse = Instantiate (visualReverseToInstantiate) as GameObject;
				visualReverse.transform.parent = this.gameObject.transform;
				visualReverse.transform.localPosition = new Vector3 (0, 0, 0.1f);
				// Each axis grows by 0.5 world units whatever the brick's scale: a brick of scale
				// 2 gets 1.25 here, which is 2.5 in world units.
				visualReverse.transform.localScale = new Vector3 (1f+0.5f/this.gameObject.transform.localScale.x, 1f+0.5f/this.gameObject.transform.localScale.y, 1.25f);
				visualReverse.transform.localRotation = Quaternion.identity;
			}

		private void Update() {
				timeSinceLastReverse += Time.deltaTime;
		}

		/************************************ CLASS ********************************************************************/
		public override void SetDisabled() {
				base.SetDisabled ();
				if (transform.parent != null) {
						BrickGroup brickGroup = transform.parent.gameObject.GetComponent<BrickGroup> ();
						if (brickGroup) {
								brickGroup.AddBrick (this);
						}
				}
				GameObject brickOn = Instantiate (Resources.Load ("Particle/BrickOn"), transform.position, Quaternion.identity) as GameObject;
				// change color if gold and BrickHIT3
				if (IsGold ()) {
						brickOn.particleSystem.startColor = new Color (1, 0, 1, 1);
				}
				
				if(IsGold ())
						RaisedDisabled (BrickType.GOLD);
				else
						RaisedDisabled (BrickType.HIT1);
	}
	
		public override void ProjectileCollision() {
				// timeSinceLastReverse starts at zero, so hits in the first 0.5 s of Updates are
				// ignored as well.
				if(timeSinceLastReverse < 0.5f || stopReversing)
						return;
				timeSinceLastReverse = 0;
				base.ProjectileCollision ();
				// % 2 == 1 because, if projectile come again on it, the first one is already count
				if (GetNbTouched () % 2 == 1 && GetNbTouched () != 1) {
						SetEnabled ();
				} else if (GetNbTouched () % 2 == 0) {
						SetDisabled ();
				}
	}

	public void OnStay(){
		if(stopReversing)
			return;
		this.contactTime += Time.deltaTime;
		// Once stopReversing is set, ProjectileCollision returns at once, so the brick stays
		// enabled.
		if (this.contactTime > 1.5f && !IsEnable()) {
			SetEnabled();
			stopReversing = true;
		}
	}
	
	public void OnCollisionStay2D(Collision2D collision) {
		if (collision.gameObject.GetComponent<Projectile> () != null) {
				OnStay ();
		}
	}
	
	public void OnCollisionExit2D(Collision2D collision){ //when the ball leaves the collider
		this.contactTime = 0;
	}
}
