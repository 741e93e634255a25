/*
 * Plays the ghost sound at start if effects are on. Once the child ghost's animation has stopped,
 * it rises 5 units per second, and when it passes the top of the view it notifies GhostBox and
 * destroys itself.
 */
using UnityEngine;

public class Ghost : MonoBehaviour {
	
	public GameObject ghost;

	Shake shakeComponent;
	
	Vector3 destPos;
	Vector3 vel;
	
	float waitingTimeBeforeDie=2.5f;

	void Start () {
		shakeComponent = ghost.GetComponent<Shake>();
		if(FXManager.IsFXOn())
		{
			audio.Play();
		}
	}

	void PreviousAnim()
	{
		transform.position = Vector3.SmoothDamp( transform.position, LevelManager.GetFinalGhostPos() , ref vel,2);

		if(shakeComponent.speed < 2.5f)
		{
			shakeComponent.speed += Time.deltaTime*0.3f;		
			Quaternion prev = transform.rotation;	
			transform.rotation = Quaternion.LookRotation(LevelManager.GetFinalGhostPos() - transform.position);

			transform.Rotate(Vector3.up,90,Space.Self);
			transform.Rotate(Vector3.forward,-90,Space.Self);	
			
			transform.rotation=Quaternion.Slerp(prev,transform.rotation,Time.deltaTime);
		}
		else
		{
			Quaternion prev = transform.rotation;	
		
			transform.rotation=Quaternion.Slerp(prev,Quaternion.identity,Time.deltaTime*1);
			if(waitingTimeBeforeDie > 0)
			{
				if(waitingTimeBeforeDie > 0.5f)
				{
					waitingTimeBeforeDie -= Time.deltaTime;
					if(waitingTimeBeforeDie <= 0.5f)
					{
						GhostBox.GetInstance().GhostEnteredEvent();
					}
				}
				else
				{
					waitingTimeBeforeDie -= Time.deltaTime;
				}
			}
			else
			{
				Destroy(gameObject);
			}
		}
	}
	
	void Update () {
		if(!ghost.animation.isPlaying)
		{
			transform.Translate(new Vector3(0,1,0)*Time.deltaTime*5);
			// The 5*scale.y margin keeps the ghost alive until its lower part has also left the
			// view.
			if(transform.position.y - 5*transform.localScale.y > CamUtils.GetTopViewPos())
			{
				GhostBox.GetInstance().GhostEnteredEvent();
				Destroy(gameObject);
			}
		}
	}
}
