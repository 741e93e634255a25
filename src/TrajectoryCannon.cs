using UnityEngine;
using System.Collections;

using System.Collections.Generic;

/// <summary>
/// Adds an aiming preview to the cannon. Until a shot, every 0.15 s it launches a fake particle
/// projectile through ThrowGameObject, so the preview follows the real launch force, and the start
/// alpha of each fake fades each frame. After a shot, all the fakes stop emitting.
/// </summary>
public class TrajectoryCannon : Cannon {

	const float timeBetweenProjectileFake = 0.15f;
	const int nbProjectileFake = 12;

	private float currentTimeBetweenProjectileFake;

	Queue<GameObject> projectileFake;

	// Use this for initialization
	protected override void Start () {
		base.Start();

		// The level manager only learns about the cannon once the base Start has set levelManager.
		levelManager.RegisterCannon(this);

		projectileFake = new Queue<GameObject>();
			
	}

	private void Reinit()
	{
	}



	private void RemoveProjectileFake()
	{
		foreach(GameObject fake in projectileFake)
		{
			fake.particleSystem.Stop();
		}
	}

	
	public override void CannonShot()
	{
		base.CannonShot();

		RemoveProjectileFake();

	}

	private void ManageVisualTrajectory()
	{
		foreach(GameObject fake in projectileFake)
		{
			Color color = fake.particleSystem.startColor;
			// Alpha drops by 0.75 per second for every fake still in the queue.
			color= new Color(color.r,color.g,color.b,color.a-0.75f*Time.deltaTime);
			fake.particleSystem.startColor = color;
		}

		currentTimeBetweenProjectileFake += Time.deltaTime;

		if(currentTimeBetweenProjectileFake > timeBetweenProjectileFake)
		{
			currentTimeBetweenProjectileFake = 0;

			GameObject newProjectileFake = (GameObject)Instantiate(Resources.Load("Projectile/ProjectileFake"),transform.position,Quaternion.identity);
			// The oldest fake is destroyed only when the queue already holds more than 12, so up
			// to 13 can exist at once.
			if(projectileFake.Count > nbProjectileFake)
			{
				Destroy(projectileFake.Dequeue());
			}
			projectileFake.Enqueue(newProjectileFake);

			// The fake is thrown with the current finger distance, the same way a real shot would
			// be.
			ThrowGameObject(newProjectileFake);			
		}
	}

	protected override void Update()
	{
		base.Update();

		if(!isCannonShot())
		{
			ManageVisualTrajectory();
		}
	}
}
