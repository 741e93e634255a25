/*
 * 2D trigger: a Projectile entering it is passed to the LevelManager, found on the main camera in
 * Start, for removal. Any other entering collider with a Brick gets SetEnabled.
 */
using UnityEngine;

public class TriggerEnd : MonoBehaviour {

    LevelManager levelManager;

	// Use this for initialization
	void Start () {
        levelManager = Camera.main.gameObject.GetComponent<LevelManager>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.GetComponent<Projectile>() != null)
        {
		
          	Debug.Log("End Of Turn");
            levelManager.RemoveProjectile(other.gameObject.GetComponent<Projectile>());
		}
		else
		{
			Brick b = other.gameObject.GetComponent<Brick>();
			if(b != null)
			{
				b.SetEnabled();
			}
		}
    }
}
