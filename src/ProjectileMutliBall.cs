/*
 * Projectile that splits on impact. A collision with relative speed above 5 spawns a normal
 * projectile with an upward, sideways push, at most six times. After each split the ball spends
 * 0.5 s on the ProjectileMulti layer and cannot split again, then it returns to the Projectile
 * layer.
 */
using UnityEngine;

public class ProjectileMutliBall : Projectile
{
		const int maxReplicate = 6;
		int nbReplicate = 0;
	
		const float timeToWaitBeforeReplicate = 0.5f;
		/// <summary>
		/// Starts at 0, so the first Update pushes it below 0 and sets the classic layer. That
		/// unlocks splitting.
		/// </summary>
		float currentTimeToWaitBeforeReplicate = 0.0f;
	
		int layerMulti = 0;
		int layerClassic = 0;
	
	
		protected override void Start()
		{
				base.Start ();
				layerMulti = LayerMask.NameToLayer("ProjectileMulti");
				layerClassic = LayerMask.NameToLayer("Projectile");
				
		}
		
		public override void Update ()
		{
				base.Update();
				if (currentTimeToWaitBeforeReplicate >= 0)
				{
						currentTimeToWaitBeforeReplicate -= Time.deltaTime;

						// The layer is reset only on the frame the countdown crosses below 0.
						if (currentTimeToWaitBeforeReplicate < 0)
						{
								gameObject.layer = layerClassic;
						}
				}
		}

		void OnCollisionEnter2D (Collision2D collision)
		{
				if (nbReplicate < maxReplicate && currentTimeToWaitBeforeReplicate < 0)
				{
						if (collision.relativeVelocity.magnitude > 5)
						{
								GameObject ball = (GameObject)Instantiate(Resources.Load("Projectile/Normal"));
								ball.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
							
							// The new ball is pushed against the current horizontal travel.
							// Example: with velocity.x of 2 it gets (-100, 300).
							if (rigidbody2D.velocity.x > 0)
							{
									ball.rigidbody2D.AddForce(new Vector3(-100, 300, 0));
							}else{
									ball.rigidbody2D.AddForce(new Vector3(100, 300, 0));
							}
							
								nbReplicate++;
								currentTimeToWaitBeforeReplicate = timeToWaitBeforeReplicate;
								gameObject.layer = layerMulti;
						}
				}
		}
}
