/*
 * Aims a 2D cannon at the current touch point and fires a projectile chosen by the selected spell.
 * Each Update calls CannonOrientation, which reads the target manager's screen position and turns
 * the cannon toward it at a capped speed. CannonShot spawns the projectile and passes it to
 * ThrowGameObject, which launches it with a force that grows with the finger's distance. After a
 * shot, aiming stops until ReInit clears isShot.
 */
using UnityEngine;

public class Cannon : MonoBehaviour {
	
	public GameObject GameObjectParticles;
	public GameObject visualCannon;

	public float limitCW;
	public float limitACW;

	protected Quaternion InitialQuat;
	protected float CurrentRad;			// RADIANS!
	private float InitialRad;

	private Vector3 PreviousFingerPos=new Vector3(0,0,0);
	
	private bool isMoving=false;

	private bool isShot=false;

	protected LevelManager levelManager;
	
	public float force=80;

	protected virtual void Start () {
		InitialQuat = transform.rotation;
		
		// Euler z is in degrees from 0 to 360, so it is folded into the range -π to π; for example
		// 270° becomes 4.712 rad, which is then reduced to -1.571.
		InitialRad = transform.rotation.eulerAngles.z*Mathf.PI/180;
		if(InitialRad > Mathf.PI){ InitialRad -= Mathf.PI*2; }

		CurrentRad = InitialRad;
			
		ReInit();

		levelManager = Camera.main.gameObject.GetComponent<LevelManager>();
	}

	public bool isCannonMoving()
	{
		return isMoving;
	}


	public bool isCannonShot()
	{
		return isShot;
	}
	

	public void ReInit()
	{
		isShot=false;
	}
	
	private void CannonOrientation()
	{

		// The rotation is reset to the start pose each frame, so the Rotate at the end applies an
		// absolute angle rather than adding to last frame's turn.
		transform.rotation = InitialQuat;

		Vector3 PosCam = Camera.main.WorldToScreenPoint(transform.position);
		Vector3 FingerPos = LevelManager.GetTargetMgr().GetScreenPos();

		// isMoving ends up true only when the finger moved since the last frame and the cannon was
		// not already at the target angle.
		if(PreviousFingerPos == FingerPos)
		{
			isMoving=false;
		}
		else
		{
			isMoving=true;
		}

		PreviousFingerPos=FingerPos;

		
		float ydif = FingerPos.y - PosCam.y;
		// Distance FingerPos-PosCam
		float distPosCam = Mathf.Sqrt((FingerPos.x-PosCam.x)*(FingerPos.x-PosCam.x)+
		                              (FingerPos.y-PosCam.y)*(FingerPos.y-PosCam.y));
		
		// Y angle
		float targetRad = Mathf.Acos(ydif/distPosCam);
		// Acos gives 0 to π measured from screen up, so a target to the right is made negative;
		// the result is then made relative to the start angle.
		if( FingerPos.x > PosCam.x ) { targetRad = -targetRad; }
		targetRad -= InitialRad;

		// CurrentRad is shifted by a full turn when it is more than π from the target, so the
		// cannon turns the short way around.
		if(CurrentRad + Mathf.PI < targetRad)
		{
			CurrentRad += 2*Mathf.PI;
		}
		else if(CurrentRad - Mathf.PI > targetRad)
		{
			CurrentRad -= 2*Mathf.PI;
		}

		if(targetRad>CurrentRad)
		{
			// The cannon turns 3 rad per second, and the clamp below stops it from overshooting
			// the target.
			CurrentRad += 3 * Time.deltaTime;
			if(CurrentRad > targetRad)
			{
				CurrentRad = targetRad;
			}
		}
		else if (targetRad<CurrentRad)
		{
			CurrentRad -= 3 * Time.deltaTime;
			if(CurrentRad<targetRad)
			{
				CurrentRad=targetRad;
			}
		}
		else
		{
			isMoving=false;
		}

		transform.Rotate(new Vector3(0,0,1),-Mathf.Rad2Deg*CurrentRad);
	}

	public void ThrowGameObject(GameObject obj)
	{
		
		Vector3 PosCam = Camera.main.WorldToScreenPoint( visualCannon.transform.position);
		Vector3 FingerPos = LevelManager.GetTargetMgr().GetScreenPos();

		// The projectile is placed 1.25 units along the barrel's -up axis, which is also the
		// direction of the push.
		obj.transform.position = visualCannon.transform.position - 1.25f*visualCannon.transform.up;

		// For example, force 80 and a finger 200 pixels from the barrel gives 80*200*0.025 = 400;
		// the result is always clamped to the range 100 to 1500.
		float velocity = Mathf.Clamp(force*(FingerPos-PosCam).magnitude * 0.025f,100f,1500f);
		obj.rigidbody2D.AddForce(-visualCannon.transform.up * velocity);
	}

	public virtual void CannonShot()
	{
		// Only one shot is allowed until ReInit resets the flag.
		if(isCannonShot()){ return; }

		isShot = true;

		GameObjectParticles.particleSystem.Play();

		SpellGUI spellGUI = levelManager.GetSpellGUI();

		GameObject projectile;		
		switch( spellGUI.GetSpellSelected() )
		{			
		case Spell.SpellType.HOMING:
			projectile=(GameObject)Instantiate(Resources.Load("Projectile/Homing"));
			break;
		case Spell.SpellType.PASS_THROUGH:
			projectile=(GameObject)Instantiate(Resources.Load("Projectile/PassThrough"));
			break;
		case Spell.SpellType.MULTI_BALL:
			projectile=(GameObject)Instantiate(Resources.Load("Projectile/MultiBall"));
			break;
		case Spell.SpellType.GOLD_ONLY:
			projectile=(GameObject)Instantiate(Resources.Load("Projectile/GoldOnly"));
			break;
		case Spell.SpellType.LARGE_TOUCH:
			projectile=(GameObject)Instantiate(Resources.Load("Projectile/LargeTouch"));
			break;
		case Spell.SpellType.BOMBER:
			projectile=(GameObject)Instantiate(Resources.Load("Projectile/Bomber"));					
			break;
		default:
			projectile=(GameObject)Instantiate(Resources.Load("Projectile/Normal"));				
			break;
		}

		// Only non-default spells count as a used spell, but the stock below is decreased for
		// every shot.
		if(spellGUI.GetSpellSelected()!=Spell.SpellType.DEFAULT)
		{
			Score.SetUsedSpell();
		}
		
		spellGUI.DecreaseCurrentSpellStock();

		if(FXManager.IsFXOn())
		{
			audio.Play();
		}

		ThrowGameObject(projectile);
	}


	protected virtual void Update () {
		if(isCannonShot()){ return; }

		CannonOrientation();
	}
}
