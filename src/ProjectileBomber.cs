/*
 * Projectile that drops its bomb on its first collision. It spawns an explosion particle at its
 * position, activates its first child and detaches all its children so the bomb stays behind.
 * bDrop blocks any later drop.
 */
using UnityEngine;

public class ProjectileBomber : Projectile
{
		const float bombDuration = 0.5f;
		float bombElapsedTime = 0;
		bool bDrop = false;
	
	void DropBomb()
	{
		GameObject ptcl = (GameObject)Instantiate(Resources.Load("Particle/SpellBombExplosion"));
		ptcl.transform.position = transform.position;
		bDrop = true;
		//get bomb child and remove it
		transform.GetChild(0).gameObject.SetActive(true);
		transform.DetachChildren();
	}

		void OnCollisionEnter2D (Collision2D collision)
		{
				if (bDrop == true)
						return;

				DropBomb ();
		}			
		

}
