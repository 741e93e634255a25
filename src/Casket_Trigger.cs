/*
 * When a projectile enters, closes the linked casket, removes the projectile through the level
 * manager and raises the projectile count; when a brick enters, it calls SetEnabled on that brick.
 */
using UnityEngine;

public class Casket_Trigger : MonoBehaviour {
	
	public GameObject casket;

	void OnTriggerEnter2D(Collider2D other)
	{	
		if(other.GetComponent<Projectile>() != null)
		{
			casket.GetComponent<Casket>().SetClose();
			LevelManager.GetInstance().RemoveProjectile(other.gameObject.GetComponent<Projectile>());

			LevelManager.GetInstance().IncreaseNbProjectiles();
		}
		else if(other.GetComponent<Brick>() != null)
		{
			other.GetComponent<Brick>().SetEnabled();
		}
	}
}
