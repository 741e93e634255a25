/*
 * Homing projectile. A ProjectileTriggerHoming reports the first gold brick it touches. While one
 * is set, Update shows a target marker at that brick, turns off gravity and pushes toward it.
 * Homing stops when the brick's IsEnable returns true or after MAX_TIME seconds. OnDestroy removes
 * the detached marker.
 */
using UnityEngine;

public class ProjectileHoming : Projectile
{
		private const float MAX_TIME = 10;
    	public ProjectileTriggerHoming triggerHoming = null;
		public GameObject particles;
		public GameObject target;
		private float currentTime = 0;

		public override void Update ()
		{
				base.Update();
				if (triggerHoming && triggerHoming.GetBrickTarget())
				{
						target.SetActive(true);
						// The marker is unparented so it stays on the brick instead of moving with
						// the projectile.
						target.transform.parent = null;
						target.transform.position = triggerHoming.GetBrickTarget().transform.position;
						rigidbody2D.gravityScale = 0;
						Vector3 direction = triggerHoming.GetBrickTarget().transform.position - transform.position;
						direction.Normalize();
						// The push is the unit direction × deltaTime × 200. At 60 fps that is
						// about 3.3 force units per frame.
						rigidbody2D.AddForce(direction * Time.deltaTime * 200);

						if (triggerHoming.GetBrickTarget().IsEnable())
						{
								StopHoming();
						}
				}
				// The timer runs whether or not a target exists. Past 10 s, StopHoming is called
				// on every later frame.
				currentTime += Time.deltaTime;
				if (currentTime > MAX_TIME)
				{
						StopHoming();
				}
		}

		void StopHoming ()
		{
				particles.particleSystem.enableEmission = false;
				Destroy(target);
				// Destroying the trigger component makes the triggerHoming check false afterwards,
				// which ends the homing branch.
				Destroy(triggerHoming);
				rigidbody2D.angularDrag = 0;
				rigidbody2D.drag = 0;
				rigidbody2D.gravityScale = 1;
		}

		void OnDestroy()
		{
				// The marker has no parent, so it has to be destroyed here or it would outlive the
				// projectile.
				if(target != null)
				Destroy(target);
		}
}
