/*
 * A singleton that keeps track of every brick. A registered brick sits in either the gold or the
 * standard list, and an enabled brick moves to a delete list until a coroutine removes it. Brick
 * enable and disable events move bricks between these lists and reset a timer, and Update uses
 * that timer to start removal once hits stop. Enabling the last gold brick wins the level, which
 * starts the end effect and immediate removal. ReInit creates the lists, so it must run before any
 * brick registers or Update runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BrickMgr : MonoBehaviour
{
		/// <summary>
		/// Seconds of a turn with no brick enabling or disabling, after which enabled bricks are
		/// removed whatever the projectile is doing.
		/// </summary>
		public const float timeBeforeAutoDestroyBrickToDelete = 3;

		private static BrickMgr brickMgr = null;

		private List<Brick> brickListStandard;
		private List<Brick> brickListToDelete;
		private List<Brick> brickListGold;

		private bool autoDestroyingBrick = false;
		private float currentTimeBeforeAutoDestroyBrickToDelete = 0;

		private GameObject lastBallEffect = null;

		public static BrickMgr GetInstance()
		{
				// Created lazily from the BrickMgr prefab in Resources on the first call.
				if(BrickMgr.brickMgr == null)
                	BrickMgr.brickMgr = ((GameObject)Instantiate(Resources.Load("BrickMgr"))).GetComponent<BrickMgr>();
				return BrickMgr.brickMgr;
		}

		private void ManageAutoDestroyBrick() {
				// The timer advances only during a turn, yet the checks below also run outside it.
				if (LevelManager.GetInstance ().GetCurrentLevelState () == LevelManager.LevelState.IN_TURN) {
						currentTimeBeforeAutoDestroyBrickToDelete += Time.deltaTime;
				}
				// Auto Remove all bricks disable
				if (currentTimeBeforeAutoDestroyBrickToDelete > timeBeforeAutoDestroyBrickToDelete) {
						StartCoroutine (DestroyBrickToDelete ());
						currentTimeBeforeAutoDestroyBrickToDelete = 0;
						return;
				}
				// Earlier removal: 0.5 s without a brick event is enough once the projectile
				// sleeps. If the ball stops right after a hit, the bricks go after 0.5 s instead
				// of 3 s.
				if (currentTimeBeforeAutoDestroyBrickToDelete > 0.5f && !isDestroyingBrickToDelete () && LevelManager.GetInstance ().isProjectileSleeping ()) {
						StartCoroutine (DestroyBrickToDelete ());
						currentTimeBeforeAutoDestroyBrickToDelete = 0;
				}
		}

		/************************************ MONOBEHAVIOR ********************************************************************/
		public void Update() {
				if(LevelManager.GetInstance().GetCurrentLevelState() != LevelManager.LevelState.WINNER)
						ManageAutoDestroyBrick();
				// Marks the last gold brick once exactly one remains. It is parented so it follows
				// that brick, and it is not recreated while lastBallEffect still exists.
				if (brickListGold.Count == 1 && lastBallEffect == null) {
						this.lastBallEffect = Instantiate(Resources.Load("LastBallEffect"), this.brickListGold[0].gameObject.transform.position, Quaternion.identity) as GameObject;
						this.lastBallEffect.transform.parent = GetLastGold().transform;
				}
		}

		/************************************ CLASS ********************************************************************/
		public void ReInit()
		{
				this.brickListStandard = new List<Brick>();
				this.brickListToDelete = new List<Brick>();
				this.brickListGold = new List<Brick> ();
				Debug.Log ("REINIT");
				LevelManager.GetInstance().EndTurn += new EventHandler (this.OnLevelEndTurn);
				LevelManager.GetInstance().InTurn += new EventHandler (this.OnLevelInTurn);
		}

		public bool IsAllClear() {
				if (GetNbNoGold () == 0 && GetNbGold () == 0)
						return true;
				return false;
		}
		
		public int GetNbGold() {
				return GetListGold ().Count;
		}

		public int GetNbNoGold() {
				return GetListStandard ().Count;
		}

		public void SetUpRandomGold(int nbGold) {
				int i = 0;
				// Random start index; the loop below probes forward from it, wrapping round, until
				// it finds a goldable brick that is not gold.
				int _rand = UnityEngine.Random.Range(0, brickListStandard.Count);
				// With 5 standard bricks and nbGold 2, this ends with 3 standard and 2 gold.
				// Asking for 6 makes none gold.
				if (this.brickListStandard.Count < nbGold) {
						Debug.Log ("Gold Brick Creation Eror : Total Bricks = " + this.brickListStandard.Count + " / Gold To create = " + nbGold);
						return;
				}
				int securityGetOutGold = 0;
				while (i < nbGold) {
						while (brickListStandard [_rand].IsGold() || !this.brickListStandard [_rand].IsGoldable()) {
								securityGetOutGold ++;
								Debug.Log("_rand:" + _rand);
								_rand = (_rand + 1) % this.brickListStandard.Count;
								// Gives up after more than Count probes; bricks already made gold
								// stay gold.
								if(securityGetOutGold > this.brickListStandard.Count)
								{
										Debug.Log ("Pb Creation Gold");
										return;
								}
						}
						securityGetOutGold = 0;

						Brick brick = this.brickListStandard [_rand];
						// Unregister must run before SetGold because it picks the list from
						// IsGold. Register afterwards files the brick under gold.
						UnregisterBrick(brick);
						brick.SetGold();
						RegisterBrick(brick);

						i++;
						// The standard list has shrunk by one, so the next index is drawn from the
						// smaller range.
						_rand = UnityEngine.Random.Range (0, brickListStandard.Count);
				}
		}

		public Brick GetLastGold() {
				if (brickListGold.Count == 1) {
						return brickListGold [0];
				}
				else
						return null;
		}

		public void UnregisterBrick(Brick brick) {
				if (brick.IsGold ())
						brickListGold.Remove (brick);
				else
						brickListStandard.Remove (brick);
		}

		public void RegisterBrick(Brick brick) {
				if (brick.IsGold ())
						brickListGold.Add (brick);
				else
						brickListStandard.Add (brick);
		}

		public List<Brick> GetListStandard () {
				return this.brickListStandard;
		}

		public List<Brick> GetListGold () {
				return this.brickListGold;
		}

		public List<Brick> GetListToDelete() {
				return this.brickListToDelete;
		}

		/// <summary>
		/// Moves the brick from its gold or standard list into the delete list.
		/// </summary>
		public void AddBrickToDelete(Brick brick) {
				brickListToDelete.Add (brick);
				UnregisterBrick (brick);
		}

		public void RemoveBrickToDelete(Brick brick) {
				if (brickListToDelete.Remove (brick))
						Debug.Log ("Remove from delete :" + brickListToDelete.Count);
				RegisterBrick (brick);
		}

		public bool isDestroyingBrickToDelete() {
				return autoDestroyingBrick;
		}

		/// <summary>
		/// After a 1 s wait, enables the first standard brick every 0.05 s. The loop ends only
		/// because each enable event moves that brick out of the standard list through
		/// AddBrickToDelete.
		/// </summary>
		public IEnumerator ActiveAllBricks() {
				yield return new WaitForSeconds(1);
				while (this.brickListStandard.Count != 0)
				{
						this.brickListStandard[0].SetEnabled();
						yield return new WaitForSeconds(0.05f);
				}

				StartCoroutine(DestroyBrickToDelete());
				yield return new WaitForSeconds(4);
		}
		
		public IEnumerator DestroyBrickToDelete()
		{
				autoDestroyingBrick = true;
				while (brickListToDelete.Count > 0)
				{
						// The brick is taken from the front and removed before the yield, so
						// concurrent runs never take the same brick. 10 bricks take about 1.5 s.
						Brick brick = brickListToDelete[0];
						brickListToDelete.Remove(brick);
						// if the brick still exist
						if (brick)
						{
								brick.Remove();
						}
						yield return new WaitForSeconds(0.15f);
				}
				autoDestroyingBrick = false;
		}

		public void EndSpecialEffect(Vector3 pos){
				if (lastBallEffect != null) {
						this.lastBallEffect.GetComponent<LastBallEffect>().SetHyperSlow(pos);
						// Detached so it survives the gold brick's own Destroy, which also
						// destroys that brick's children.
						this.lastBallEffect.transform.parent = null;
				}
				// WoohouHou create a bomb in the gold ball position
				GameObject nuclearBombe = Instantiate (Resources.Load ("Particle/Bomb"), pos, Quaternion.identity) as GameObject; 
				nuclearBombe.transform.Translate (0, 0, -0.5f);
				// A camera width of 10 triples the bomb prefab's scale.
				nuclearBombe.transform.localScale *= CamUtils.GetCameraWidth () * 0.3f;
				StartCoroutine (DestroyBrickToDelete ());
		}

		/************************************ EVENT *************************************************************************/
		private void OnLevelEndTurn(UnityEngine.Object o, int e){
				Debug.Log ("Fin de tour (Brick Mgr)");
				if (lastBallEffect != null)
						this.lastBallEffect.GetComponent<LastBallEffect> ().ResetEffect ();

				StartCoroutine(BrickMgr.GetInstance().DestroyBrickToDelete());
		}

		private void OnLevelInTurn(UnityEngine.Object o, int e){
				Debug.Log ("Debut de tour");
				currentTimeBeforeAutoDestroyBrickToDelete = 0;
		}

		public void OnLevelBrickDisable(GameObject brick, Brick.BrickType brickType){
				// Any brick event restarts the auto-removal timer.
				currentTimeBeforeAutoDestroyBrickToDelete = 0;
				// Brings a disabled reverse brick back from the delete list into the gold or
				// standard list.
				RemoveBrickToDelete (brick.GetComponent<Brick> ());
				Debug.Log("Disable from delete");
		}
		
		public void OnLevelBrickEnable(GameObject brick, Brick.BrickType brickType){
				currentTimeBeforeAutoDestroyBrickToDelete = 0;
				// This must come before the gold count: AddBrickToDelete unregisters the brick, so
				// enabling the last gold brick brings GetNbGold to 0 here.
				AddBrickToDelete(brick.GetComponent<Brick>());
				
				if (brickType == Brick.BrickType.GOLD) {
						if (GetNbGold() == 0 
						    && LevelManager.GetInstance().IsWinner() == false
						    && LevelManager.GetInstance().IsLoser() == false) {
								// Once the level is won, Update also stops calling
								// ManageAutoDestroyBrick.
								LevelManager.GetInstance().SetWinner();
								EndSpecialEffect(brick.transform.position);
						}
				}
		}
}
