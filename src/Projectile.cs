using UnityEngine;

/// <summary>
/// Base for all shots: registers itself with the LevelManager on the main camera.
/// </summary>
public class Projectile : MonoBehaviour
{

	private LevelManager levelManager;

	// Use this for initialization
	protected virtual void Start ()
	{
		levelManager = Camera.main.GetComponent<LevelManager>();
		levelManager.RegisterProjectile(this);
	}
	// Update is called once per frame
	public virtual void Update ()
	{
		// A tiny force wakes a sleeping body so a ball at rest keeps getting collisions.
		if(rigidbody2D.IsSleeping())
		{
			transform.rigidbody2D.AddForce(new Vector2(0, 0.00000001f));
		}
	}
}
