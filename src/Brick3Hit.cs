/*
 * A brick that needs three counted hits. Each hit fades its protection sphere, and the third
 * enables the brick and raises GOLD or HIT3. Hits are counted at most once per 0.25 s cooldown,
 * which Update counts down. A projectile that stays in contact adds another hit each time the
 * contact time passes 1.5 s. BrickGroup can drive that through OnStay.
 */
using UnityEngine;

public class Brick3Hit : BrickGoldable {
		private const float MIN_TIME_BEFORE_NEXT_COLLISION = 0.25f;

		private float contactTime = 0;
		private float timeBeforeNextCollision = 0;

		public GameObject visualProtectionToInstantiate;
		private GameObject sphereProtection;

		public override bool IsGoldable () {
				return true;
		}

		public override BrickType GetBrickType () {
				return BrickType.HIT3;
		}

		/************************************ CLASS ********************************************************************/
		public override void SetEnabled() {
				base.SetEnabled ();
				if (transform.parent != null) {
						BrickGroup brickGroup = transform.parent.gameObject.GetComponent<BrickGroup> ();
						if (brickGroup) {
								brickGroup.RemoveBrick (this);
						}
				}
		
				GameObject brickOn = Instantiate (Resources.Load ("Particle/BrickOn"), transform.position, Quaternion.identity) as GameObject;
				// The particle is always yellow, even for a gold brick.
				brickOn.particleSystem.startColor = new Color (1, 1, 0, 1);

				if (IsGold ())
					RaisedEnabled (BrickType.GOLD);
				else
					RaisedEnabled (BrickType.HIT3);
	
		}

		public override void ProjectileCollision() {
				if (timeBeforeNextCollision > 0)
						return; // reject the projectile collide with protection
				// Resetting here means a resting projectile adds one hit per 1.5 s of contact.
				this.contactTime = 0;
				timeBeforeNextCollision = MIN_TIME_BEFORE_NEXT_COLLISION;
				
				base.ProjectileCollision ();
				
				// Change Visual
				if (GetNbTouched () == 1) {
						// Counts past 3 only raise the counter and change nothing else.
						this.sphereProtection.renderer.material.color = new Color (1,1,1,0.66f);
				} else if (GetNbTouched () == 2) {
						this.sphereProtection.renderer.material.color = new Color (1,1,1,0.33f);
				} else if (GetNbTouched () == 3) {
						this.sphereProtection.renderer.material.color = new Color (1,1,1,0f);
						SetEnabled ();
				}
		}

		public void OnStay(){
			this.contactTime += Time.deltaTime;
			// At 60 fps, about 90 frames of contact pass before the hit. If the cooldown rejects
			// it, contactTime keeps growing, so the hit lands on the first frame after the
			// cooldown ends.
			if (this.contactTime > 1.5f) {
				ProjectileCollision();
			}
		}
		
		public void OnCollisionStay2D(Collision2D collision) {
			if (collision.gameObject.GetComponent<Projectile> () != null) {
					OnStay ();
			}
		}
		
		public void OnCollisionExit2D(Collision2D collision){ //when the ball leaves the collider

		}

		/************************************ MONOBEHAVIOR ********************************************************************/
		public override void Start () {
				base.Start ();

				this.sphereProtection = Instantiate (visualProtectionToInstantiate) as GameObject;
				sphereProtection.transform.parent = this.gameObject.transform;
				sphereProtection.transform.localPosition = new Vector3 (0, 0, 0.1f);
				// The sphere reaches 0.5 world units past the brick on x and y, whatever the
				// brick's scale.
				sphereProtection.transform.localScale = new Vector3 (1f+0.5f/this.gameObject.transform.localScale.x, 1f+0.5f/this.gameObject.transform.localScale.y, 1.25f);
				sphereProtection.transform.localRotation = Quaternion.identity;
		}
	
		public void Update () {
				if(timeBeforeNextCollision > 0)
						timeBeforeNextCollision -= Time.deltaTime;
		}
}
