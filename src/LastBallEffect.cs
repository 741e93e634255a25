using UnityEngine;

public class LastBallEffect : MonoBehaviour {
    private float initialTimeScale;
    private float initialCamSize;
    private Vector3 initialCamPos;
	
	// Reset => Set initial values for the camera
	private bool bReset = false;
	// Only use to stop reset when ball has been shot it again.
	private bool bFutureReset = false;
	// Passage de In en On !
	private bool bOnSlow = false;
	// Special case : when brick is All Clear, we keep it on hyperSlow from InBegin to endLevel.
	private bool bHyperSlow = false;
	
	// Clock of the current effect phase
	private float timeSinceEffect;
	
	// Position targeted by the camera
	private Vector3 lastPos;
	// Last known projectile position
	private Vector3 lastProjectilePos;
	// Screen position of lastPos when it was set
	private Vector3 lastPosScreen;
	// Calculated as diff of scren lastPos and the dynamical screen Pos 
	private Vector3 diffPosScreen;
	
	// Trick to make progressive camera translation.
	private Vector3 prevTrans;
	
	void 	Start () {
        initialTimeScale = LevelSelectManager.GetDefaultTimeScale();
        initialCamSize = LevelManager.GetInitialCamSize();
        initialCamPos = LevelManager.GetInitialCamPos();
	}
	
	void 	Update () {
		if (bOnSlow) {
			OnSlow();
		}
		
		if (bReset) {
			Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, initialCamPos, Mathf.SmoothStep(0, 1, timeSinceEffect * 0.05f));
			Camera.main.orthographicSize = Mathf.SmoothStep(Camera.main.orthographicSize, initialCamSize, timeSinceEffect * 0.05f);
			Time.timeScale = Mathf.Lerp(Time.timeScale, initialTimeScale, Time.deltaTime);
			timeSinceEffect += CustomTime.GetDeltaTime();
		}
	}
	
	// Zoom the camera on the target and slow the time down.
	private void 	OnSlow() {
		timeSinceEffect += CustomTime.GetDeltaTime() * 1.5f;
		// A projectile has left the trigger and the zoom is nearly done, so the effect ends here.
		if (Camera.main.orthographicSize < 6.05f && bFutureReset) {
			ResetEffect();	
		}
		
		Camera.main.orthographicSize = Mathf.SmoothStep(Camera.main.orthographicSize, 6.0f, timeSinceEffect * 0.1f);
		if (bHyperSlow) {
			Time.timeScale = Mathf.SmoothStep(Time.timeScale, 1, timeSinceEffect * 0.01f);
		}
		else {
			// Slower time the closer the projectile is to the last gold brick: at 2 units distance
			// the target timescale is 0.5, clamped to 0.1..1.
			float speed = (lastProjectilePos - lastPos).magnitude / 4.0f;
			Time.timeScale = Mathf.SmoothStep(Time.timeScale, Mathf.Clamp(speed ,0.1f, 1.0f), timeSinceEffect * 0.1f);
		}
		
		diffPosScreen = lastPosScreen - Camera.main.WorldToScreenPoint(lastPos);
		// Pan speed scales with how far the target drifted on screen, relative to screen height
		// and current zoom, so it recentres on lastPos.
		Vector3 trans = -diffPosScreen.normalized * CustomTime.GetDeltaTime() * 1.0f * (diffPosScreen.magnitude / Screen.height) * Camera.main.orthographicSize * 10;

		// Smoothing the translation over frames avoids sudden camera jumps.
		prevTrans = Vector3.Lerp(prevTrans, trans, CustomTime.GetDeltaTime() * 4);
		Camera.main.transform.Translate(prevTrans);
		
		// In hyper slow the effect runs about 7 effect seconds, then hands back to the reset.
		if (bHyperSlow && timeSinceEffect > 7) {
			ResetEffect();	
		}
	}
	
	void	OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.GetComponent<Projectile>() == null || bHyperSlow) {
			return;	
		}
		
		bReset = false;
		timeSinceEffect = 0;
	}
	
	void	OnTriggerStay2D(Collider2D other) {
		if (other.gameObject.GetComponent<Projectile>() == null || bHyperSlow) {
			return;	
		}
		Brick lastgold = BrickMgr.GetInstance().GetLastGold();
		lastProjectilePos = other.gameObject.transform.position;

		// The target is fixed on the first frame of slow motion only, so the camera does not
		// retarget while it is running.
		if(lastgold != null && !bOnSlow) {
			SetLastPos(lastgold.transform.position);
		}
		bOnSlow = true;
		bReset = false;
	}
	
	private void SetLastPos(Vector3 vec) {
		lastPos = vec;
		// Clamp the target so the camera never looks below 90% of the initial view's lower half.
		if (lastPos.y < initialCamPos.y - initialCamSize * 0.9f) {
			lastPos.y = initialCamPos.y - initialCamSize * 0.9f;	
		}
		lastPosScreen = Camera.main.WorldToScreenPoint(lastPos);
	}
	
	// Called when a brick is all clear (after effect ended)
	public void			SetHyperSlow(Vector3 pos) {
		bOnSlow = true;
		bHyperSlow = true;
		Time.timeScale = 0.01f;
		timeSinceEffect = 0;
		SetLastPos(pos);
	}
	
	public void			ResetEffect() {
		bReset = true;
		bFutureReset = false;
		timeSinceEffect = 0;
		bOnSlow = false;
	}
	
	void OnTriggerExit2D(Collider2D other) {
		if (other.gameObject.GetComponent<Projectile>() == null || bHyperSlow) {
			return;	
		}
		bFutureReset = true;
	}
}
