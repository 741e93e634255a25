/*
 * Calls SetEnabled on every Brick whose collider enters this projectile's trigger.
 */
using UnityEngine;

public class ProjectilePassThrough : Projectile
{
		void OnTriggerEnter2D(Collider2D other)
		{
				if(other.gameObject != null)
				{
						Brick brick = other.gameObject.GetComponent<Brick>();
						if(brick != null)
						{
								brick.SetEnabled();
						}
				}
		}
}
