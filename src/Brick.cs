/*
 * Base behaviour for every brick kind: it counts projectile hits, swaps between disabled and
 * enabled materials, tracks gold status and spawns the removal effects. On Start it registers with
 * the BrickMgr singleton and attaches its enable and disable events to Score and BrickMgr
 * handlers. Subclasses decide when a hit enables or disables the brick and which BrickType they
 * raise. Remove tells any parent BrickGroup before destroying the object.
 */
using UnityEngine;


public abstract class Brick : MonoBehaviour {
		/// <summary>
		/// Physics layers chosen by gold status: Start puts the brick on LAYER_NO_GOLD, and SetGold
		/// moves it to LAYER_GOLD.
		/// </summary>
		private const int LAYER_GOLD = 13;
		private const int LAYER_NO_GOLD = 14;

		public enum BrickType{HIT1, HIT3, GOLD};

		public Material matEnabled;
		public Material matDisabled;
		protected LevelManager levelManager;

		/// <summary>
		/// Projectile hits counted so far. It is never reset, so subclasses compare it with fixed
		/// counts to pick the next state.
		/// </summary>
		private int nbTouched = 0;
		private bool isEnable = false;
		private bool isGold = false;

		public event BrickHandler brickEnable;
		public event BrickHandler brickDisable;

		public int GetNbTouched() {
				return this.nbTouched;
		}

		public abstract BrickType GetBrickType ();
		public abstract bool IsGoldable ();

		public virtual void SetGold() {
				this.gameObject.layer = LAYER_GOLD;
				isGold = true;
		}

		public bool IsGold () {
				return this.isGold;
		}
		
		/// <summary>
		/// Invokes the enable event with this GameObject; the BrickMgr handler attached in Start
		/// moves the brick into the delete list.
		/// </summary>
		protected void RaisedEnabled(BrickType t) {
				this.brickEnable (this.gameObject, t);
		}

		protected void RaisedDisabled(BrickType t) {
				this.brickDisable (this.gameObject, t);
		}
		
		/// <summary>
		/// Only the first call after a disabled state swaps the material and plays a sound. It
		/// raises no event; subclasses do that themselves.
		/// </summary>
		public virtual void SetEnabled() {
				if (!isEnable) {
						this.renderer.material = matEnabled;
						isEnable = true;

						if (IsGold ()) {
								FXManager.PlayGoldHit();
						} else {
								FXManager.PlayHit(0);
						}
				}
		}
	
		public virtual void SetDisabled() {
				if (isEnable) {
						this.renderer.material = matDisabled;
						isEnable = false;
				}
		}
		
		public virtual void Remove(){
				// The explosion takes the brick's x and y but keeps the prefab's own z.
				GameObject brickExplosion = Instantiate (Resources.Load ("Particle/BrickExplosionSphere")) as GameObject;
				brickExplosion.transform.position = new Vector3 (transform.position.x, transform.position.y, brickExplosion.transform.position.z);
		
				if (IsGold ()) {
						GameObject goldGhost = Instantiate(Resources.Load("Gold_Ghost"), transform.position + new Vector3(0, 0, -0.25f), Quaternion.identity) as GameObject;
						// change color if gold and BrickHIT3
						brickExplosion.particleSystem.startColor = new Color(1, 0, 1);
						// Random.Range with int bounds excludes the upper bound, so the ghost is
						// mirrored half the time.
						if(Random.Range(0, 2) == 0)
								goldGhost.transform.Rotate(new Vector3(0,1,0), 180, Space.Self);
				}else if(GetBrickType() == BrickType.HIT3){
						brickExplosion.particleSystem.startColor = new Color(1, 1, 0);
				}
		
				if (transform.parent != null && transform.parent.gameObject.GetComponent<BrickGroup> () != null) {
						transform.parent.gameObject.GetComponent<BrickGroup> ().UpdateMassIntertia ();
				}
				Destroy (this.gameObject);
		}

		public bool IsEnable() {
				return this.isEnable;
		}
		
		private void OnLevelEndTurn(UnityEngine.Object o, int e){
		}

	/************************************ MONOBEHAVIOR ***************************************/

		public virtual void Start(){
				levelManager = Camera.main.GetComponent<LevelManager> ();
				BrickMgr.GetInstance ().RegisterBrick (this);
				// Runs after RegisterBrick and overwrites any gold layer, so a subclass that turns
				// gold before calling Start must restore the layer afterwards.
				this.gameObject.layer = LAYER_NO_GOLD;

				this.brickEnable += new BrickHandler (Score.OnBrickEnable);
				this.brickEnable += new BrickHandler (BrickMgr.GetInstance().OnLevelBrickEnable);
				this.brickDisable += new BrickHandler (BrickMgr.GetInstance().OnLevelBrickDisable);
				// Removed again in OnDestroy so EndTurn stops calling a destroyed brick.
				levelManager.EndTurn += new EventHandler (OnLevelEndTurn);
		}

		void OnDestroy(){
				if (levelManager)
						levelManager.EndTurn -= new EventHandler (OnLevelEndTurn);
		}

		// Only if no group to manage the collision
		public virtual void ProjectileCollision() {
				this.nbTouched++;
		}

		public void OnCollisionEnter2D(Collision2D collision) {
				if (collision.gameObject != null && collision.gameObject.GetComponent<Projectile>()) {
						ProjectileCollision ();
				}
		}
}
