/*
 * Handles projectile collisions for a parent object whose direct children are bricks, and passes
 * each contact point on to the child brick it touches. listBrick holds the children that are not
 * yet enabled: enabling a Brick1Hit or Brick3Hit removes it, and disabling a Brick1HitReverse adds
 * it back. At each turn end, a group with an empty list starts shrinking in Update and destroys
 * itself once its x scale drops below zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class BrickGroup : MonoBehaviour
{
		public float density = 1.5f;
		/// <summary>
		/// Bricks already hit during the current contact. The list is cleared on any collision
		/// exit, so the next touch counts as a new hit.
		/// </summary>
		private List<GameObject> listContactObject;
		private List<Brick> listBrick;
		private bool noGold;
		private bool removing;

		/************************************ MONOBEHAVIOR *************************************************************************/
		public void Update()
		{
				if (removing) {
						// Scale shrinks by 1 per second on x and y, so a group at scale 1 vanishes
						// after about one second.
						transform.localScale -= new Vector3 (Time.deltaTime, Time.deltaTime, 0);
						if(transform.localScale.x < 0)
						{
								// The handler is removed before Destroy so EndTurn no longer calls
								// this object.
								LevelManager.GetInstance().EndTurn -= new EventHandler(this.OnLevelEndTurn);
								Destroy(this.gameObject);
						}
				}
		}

		public void EndTurnUpdate()
		{
				if (!IsRemainingBrick())
				{
						SetRemoving();
				}
				UpdateMassIntertia();
		}

		public void UpdateMassIntertia()
		{
				if (listBrick.Count == 0) return;

				Vector3 com = new Vector3(0, 0, 0);
				foreach (Brick b in listBrick)
				{
						com += b.transform.localPosition;
				}
		}


		void Start()
		{
				this.listContactObject = new List<GameObject>();
				this.listBrick = new List<Brick>();
				// Only direct children with a Brick component are collected; deeper descendants
				// are skipped.
				for (int i = 0; i < transform.childCount; ++i)
				{
						Brick brick = transform.GetChild(i).gameObject.GetComponent<Brick>();
						if (brick)
						{
								listBrick.Add(brick);
						}
				}
				LevelManager.GetInstance().EndTurn += new EventHandler(this.OnLevelEndTurn);
		}

		/************************************ EVENT *************************************************************************/
		void OnLevelEndTurn(UnityEngine.Object o, int e)
		{
				EndTurnUpdate();
		}

		void CheckContact(ContactPoint2D contact)
		{
				// Whichever collider of the contact carries a Brick takes the hit. collider is
				// tried first, and otherCollider only when collider has none.
				Brick brick = contact.collider.gameObject.GetComponent<Brick>();
				if (brick != null)
				{
						brick.ProjectileCollision();
						// Recorded so OnCollisionStay2D does not count this brick again while the
						// contact lasts.
						listContactObject.Add(brick.gameObject);
				}
				else
				{
						brick = contact.otherCollider.gameObject.GetComponent<Brick>();
						if (brick != null)
						{
								brick.ProjectileCollision();
								listContactObject.Add(brick.gameObject);
						}
				}
		}
		
		void Check3Hits(ContactPoint2D contact)
		{
				// For a brick already hit, ongoing contact goes to OnStay of a Brick3Hit first,
				// else of a Brick1HitReverse. Other brick kinds ignore it.
				Brick3Hit brick = contact.collider.gameObject.GetComponent<Brick3Hit>();
				if (brick != null)
				{
					brick.OnStay();
					return;
				}
				else
				{
						brick = contact.otherCollider.gameObject.GetComponent<Brick3Hit>();
						if (brick != null)
						{
							brick.OnStay();
							return;
						}
				}
				Brick1HitReverse brickReverse = contact.collider.gameObject.GetComponent<Brick1HitReverse>();
				if (brickReverse != null)
				{
					brickReverse.OnStay();
					return;
				}
				else
				{
						brickReverse = contact.otherCollider.gameObject.GetComponent<Brick1HitReverse>();
						if (brickReverse != null)
						{
							brickReverse.OnStay();
							return;
						}
				}
		}

		// Capturer les collisions dans le group (plus d'une par frames possible)
		public void OnCollisionEnter2D(Collision2D collision)
		{
				if (collision.gameObject != null && collision.gameObject.GetComponent<Projectile>() && collision.collider.gameObject != null)
				{
						foreach (ContactPoint2D contact in collision.contacts)
						{
								CheckContact(contact);
						}
				}
		}

		public void OnCollisionStay2D(Collision2D collision)
		{
				if (collision.gameObject != null && collision.gameObject.GetComponent<Projectile>() && collision.collider.gameObject != null)
				{
						foreach (ContactPoint2D contact in collision.contacts)
						{
								// A contact that shows up during stay without a record, such as
								// the projectile sliding onto a neighbour, counts as a new hit.
								if (!listContactObject.Contains(contact.collider.gameObject)
								    && !listContactObject.Contains(contact.otherCollider.gameObject))
								{
										CheckContact(contact);
								}
								else
								{
										Check3Hits(contact);
								}
						}
				}
		}

		public void OnCollisionExit2D(Collision2D Collision)
		{
				// Any exit clears every record, not just the one for the brick that was left.
				listContactObject.Clear();
		}


				
		/************************************ CLASS ********************************************************************/
		public void RemoveBrick(Brick _brick) {
				if (!listBrick.Remove (_brick))
						Debug.Log ("Imp to rem Brick from Group");

				if (listBrick.Count == 0) {
						return;
				}
		}

		/// <summary>
		/// There is no duplicate check, so a brick added twice needs two RemoveBrick calls to leave
		/// the list.
		/// </summary>
		public void AddBrick(Brick _brick) {
				listBrick.Add (_brick);
		}
		
		public void SetRemoving() {
				removing = true;
		}

		/// <summary>
		/// noGold starts false, so this reports gold remaining until CheckIfRemainingGold has run.
		/// </summary>
		public bool IsRemainingGold() {
				return !noGold;
		}

		public bool IsRemainingBrick() {
				if (listBrick.Count == 0) return false;
				return true;
		}

		/// <summary>
		/// Recomputes noGold from the listed bricks only. When none of them is gold, every listed
		/// brick is enabled.
		/// </summary>
		public void CheckIfRemainingGold() {
				noGold = true;
				foreach (Brick childBrick in listBrick) {
						if (childBrick.IsGold ())
								noGold = false;
				}

				// All bricks are enabled if gold break
				if (noGold) {
						foreach (Brick childBrick in listBrick) {
								childBrick.SetEnabled ();
						}
				}
		}
}
