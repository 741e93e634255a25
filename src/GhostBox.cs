/*
 * Shows a box whose inner gauge fills as gold bricks disappear, and which emits particles for a
 * moment when a ghost enters. Start places and sizes the box from the level's initial camera
 * values. GhostEnteredEvent turns emission on and recomputes the gauge target. Update turns
 * emission off after one second and eases the gauge toward that target. The first instance becomes
 * the static one returned by GetInstance.
 */
using UnityEngine;

public class GhostBox : MonoBehaviour {
	private const		float	TIME_BEFORE_PAUSING_PARTICLES_ENTER	= 1.0f;
	private const		float	COEFF_FULL_GAUGE					= 0.25f;
	
	public GameObject			visualGauge;
	public ParticleSystem		particlesEnter;
	private float				particlesEnterPlayTimeElapsed;
	private float				nextScaleYGauge;
	
	private static GhostBox 	ghostBoxInstance = null;
	
	void 		Start () {
		if (ghostBoxInstance != null) {
			Debug.LogError("Error : Multiple ghostBox Instance");
		}
		else {
			ghostBoxInstance = this;	
		}
		
		particlesEnter.enableEmission = false;
		transform.position = new Vector3(CamUtils.GetLeftViewPos() + LevelManager.GetInitialCamSize() * 0.385f,
										LevelManager.GetInitialCamPos().y + LevelManager.GetInitialCamSize() * 0.99f,
										transform.position.z);
		transform.localScale = new Vector3(LevelManager.GetInitialCamSize() * 0.26f , LevelManager.GetInitialCamSize() * 0.2f * 8.0f, 1.0f);
		visualGauge.transform.localScale = new Vector3(visualGauge.transform.localScale.x, 0.0f, visualGauge.transform.localScale.z);
	}
	
	public static GhostBox		GetInstance() {
		return ghostBoxInstance;
	}
	
	public void					GhostEnteredEvent() {
		particlesEnter.enableEmission = true;
		particlesEnterPlayTimeElapsed = 0.0f;
		VisualGaugeUpdate();
	}
	
	private void				ParticlesEnterMgr() {
		if (particlesEnterPlayTimeElapsed < TIME_BEFORE_PAUSING_PARTICLES_ENTER) {
			// Time.deltaTime is scaled, so slowed game time stretches the one-second burst.
			particlesEnterPlayTimeElapsed += Time.deltaTime;
			if (particlesEnterPlayTimeElapsed >= TIME_BEFORE_PAUSING_PARTICLES_ENTER) {
				particlesEnter.enableEmission = false;	
			}
		}
	}
	
	private void				VisualGaugeUpdate() {
		// The target is the cleared fraction of the initial gold times 0.25. With 10 initial and 4
		// left it is (1 - 0.4) * 0.25 = 0.15, and with none left it reaches the full 0.25.
		nextScaleYGauge = (1.0f - (float)BrickMgr.GetInstance().GetNbGold() / (float)Score.GetInitialNbGold()) * COEFF_FULL_GAUGE;
	}
	
	private void				VisualGaugeMgr() {
		// Slerp with t = deltaTime moves part of the way each frame, so the gauge eases toward the
		// target rather than jumping to it.
		visualGauge.transform.localScale = Vector3.Slerp(visualGauge.transform.localScale, 
			new Vector3(visualGauge.transform.localScale.x,
			nextScaleYGauge,
			visualGauge.transform.localScale.z), Time.deltaTime);
	}
	
	void 		Update () {
		ParticlesEnterMgr();
		VisualGaugeMgr();
	}
}
