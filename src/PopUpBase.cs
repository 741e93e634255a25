/*
 * Drives a modal pop-up that slides in from above the camera and back out again. Start sizes the
 * pop-up to the camera, places it above the view and creates a hidden fade-screen overlay.
 * StartAppear shows it, pushes buttonMgrData onto ButtonMgr, dims the screen and can pause time.
 * Update then lerps it into view, polls mouse and selection input, and routes clicks to the
 * virtual ClickOnButton. StartDisappear fades the overlay, and Update slides the pop-up down until
 * SetDisappear hides it and pops the button data. The static prevPopUp and prevPrevPopUp names
 * form a two-deep history that PushPopUp fills and PopPopUp replays from "HUD/".
 */
using UnityEngine;
using System.Collections;

public class PopUpBase : MonoBehaviour
{
		public const float POP_UP_WIDTH = 0.77f;
		public const float POP_UP_HEIGHT = 0.95f;
		
		public bool pauseGame = true;
		public bool autoRemove;
		public bool autoAppear;
		public bool updateCamScaleAndX;
		protected float fadeScreenAlphaOutGoal = 0.5f;
		private float fadeScreenZ = -10;
		
		private Vector3 initialScale;
		
		protected FadeScreen fadeScreen;
		
		protected Button buttonClicked;
		
		protected bool bAppear;
		protected bool bDisappaear;
		
		protected ButtonMgrData buttonMgrData;
		
		protected static string prevPrevPopUp;
		protected static string prevPopUp = null;
		
		protected static PopUpBase current;
		
		// Initialization
		protected virtual void Start ()
		{
				// Captured before ReinitTransform overwrites localScale, because ReinitScale needs
				// the original y/x ratio to keep the aspect.
				initialScale = transform.localScale;		
				ReinitTransform();
				
				GameObject fadeScreenObject = (GameObject)Instantiate(Resources.Load("FadeScreenOff"));
				fadeScreen = fadeScreenObject.GetComponent<FadeScreen>();
				// The overlay is centred on the camera's x/y at fadeScreenZ (-10).
				fadeScreenObject.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, fadeScreenZ);
				fadeScreen.gameObject.SetActive(false);
				fadeScreen.SetAlphaGoal(0.8f);
				
				// Removes Unity's 7-character "(Clone)" suffix so the name matches the resource
				// name. PushPopUp stores this name, and PopPopUp reloads "HUD/" + name.
				if (gameObject.name.Contains("Clone"))
					gameObject.name = gameObject.name.Substring(0, gameObject.name.Length - 7);
		}
		
		void ReinitPos()
		{
				// Places the pop-up at the camera's x/y, raised by POP_UP_HEIGHT of the view
				// height, and keeps its own z. Example: camera y 0 and GetHeight 10 give y = 9.5.
				transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0)
						+ new Vector3(0, POP_UP_HEIGHT * CamUtils.GetHeight(), transform.position.z);
		}
		
		void ReinitScale()
		{
				
				// x becomes camera height / 10, and y keeps the initial y/x ratio. Example: camera
				// height 20 and initial scale (1, 0.5, 1) give (2, 1, 1).
				transform.localScale = new Vector3(CamUtils.GetCameraHeight() / 10, initialScale.y / initialScale.x * CamUtils.GetCameraHeight() / 10, initialScale.z);
				
		}
		
		void ReinitScaleAndX ()
		{
				ReinitScale();
				// Only x follows the camera, so the y slide driven by UpdateAppear and
				// UpdateDisappear is left alone.
				transform.position = new Vector3(Camera.main.transform.position.x, transform.position.y, transform.position.z);
		}
		
		void ReinitTransform ()
		{
				ReinitPos();
				ReinitScale();
		}
		
		public bool IsVisible()
		{
				return gameObject.activeSelf;
		}
		
		public static PopUpBase GetCurrent()
		{
				return current;
		}
		
		private void ActiveFadeScreen()
		{
				fadeScreen.gameObject.SetActive(true);
				fadeScreen.SetAlphaGoal(fadeScreenAlphaOutGoal);
				fadeScreen.m_Speed = 1f;	
		}
		
		/// <summary>
		/// The overlay is turned on first, and StartAppear runs 0.1 s later.
		/// </summary>
		private IEnumerator DelayedStartAppear()
		{
				ActiveFadeScreen();
				yield return new WaitForSeconds(0.1f);
				StartAppear();
		}
		
		protected virtual void Update ()
		{
				if (updateCamScaleAndX) {
						ReinitScaleAndX();
				}
			
				if (autoAppear) {
						// Cleared before the coroutine starts, so the flag triggers only one
						// delayed appearance.
						autoAppear = false;
						StartCoroutine(DelayedStartAppear());
				}
			
				// Appearing takes priority: the disappear slide runs only when no appear is in
				// progress.
				if (bAppear) {
						UpdateAppear();
				} else if (bDisappaear) {
						UpdateDisappear();	
				}
			
				PopUpInputMgr();
			
				// current points at the last pop-up that is visible and not disappearing.
				// SetDisappear resets it to null.
				if (!bDisappaear && IsVisible())
						current = this;
		}
		
		private void InitClickOnButton (Button _button)
		{	
				// Stored before dispatch, so subclass coroutines and SetDisappear overrides can
				// check which button closed the pop-up.
				buttonClicked = _button;
				ClickOnButton(_button);
		}
		
		public virtual void ClickOnButton (Button _button)
		{
				ButtonMgr.GetInstance().PlaySound();
				
				// Id -1 is the back button: it reopens the previous pop-up in the history, if any,
				// and closes this one.
				if (_button.id == -1)
						PopPopUp();
		}
		
		private void PopUpInputMgr ()
		{
			
				// On mouse release, a 3D physics ray from the cursor clicks only when the hit
				// object has a Button component.
				if (Input.GetMouseButtonUp(0)) {
						RaycastHit hit;
						hit = new RaycastHit();
						Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				
						if (Physics.Raycast(ray, out hit)) {
								Button btn = hit.transform.gameObject.GetComponent<Button>();
								if (btn != null)
										InitClickOnButton(btn);
						}
				}
			
				// Keyboard or pad selection: up and down move through ButtonMgr's selection, and
				// validation clicks the selected button.
				if (InputMgr.IsButtonSelectUp()) {
						ButtonMgr.SetPreviousButtonInSelection();
				} else if (InputMgr.IsButtonSelectDown()) {
						ButtonMgr.SetNextButtonInSelection();
				} else if (InputMgr.IsButtonValidationDown())
						InitClickOnButton(ButtonMgr.GetCurrentButtonInSelection());
		}
		
		public void UpdateAppear ()
		{
			
				// Each frame moves a deltaTime*3 fraction of the remaining distance to the camera
				// centre. It stops once the pop-up is within 0.25 units above the camera y.
				if (transform.position.y - 0.25f > Camera.main.transform.position.y) {
						transform.position = Vector3.Lerp(transform.position, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, transform.position.z), CustomTime.GetDeltaTime() * 3);
				} else {
						bAppear = false;
				}
				return;
		}
		
		public void StartAppear ()
		{
				// Repeat calls during an appearance are ignored, so ButtonMgr is not pushed twice.
				if (bAppear)
						return;
			
				ButtonMgr.PushButtonMgr(buttonMgrData);
				buttonClicked = null;
			
				gameObject.SetActive(true);
				ActiveFadeScreen();
				
				bAppear = true;
				
				// Every appearance restarts from above the camera, whatever position the last
				// slide left.
				ReinitPos();
				
				// Time.timeScale is restored in StartDisappear, but only when no previous pop-up
				// name is stored.
				if (pauseGame)
						Time.timeScale = 0;
		}
		
		public void CloseAllPopUp ()
		{
				// Clearing the history makes StartDisappear restore the time scale, and stops
				// anything from being reopened.
				prevPrevPopUp = null;
				prevPopUp = null;
				StartDisappear();
		}
		
		private void StartDisappear ()
		{			
				if (bDisappaear)
						return;
				
				// The overlay fades to 0 faster (1.5) than it faded in (1).
				fadeScreen.SetAlphaGoal(0);
				fadeScreen.m_Speed = 1.5f;
			
				bAppear = false;
				bDisappaear = true;
				
				// While a previous pop-up name is stored, the time scale is left as it is.
				if (pauseGame && !existPrevPopUp())
					Time.timeScale = LevelSelectManager.GetDefaultTimeScale();
				

		}
		
		protected virtual void SetDisappear ()
		{
				// After Destroy the body still finishes this frame, so the popped ButtonMgr data
				// is stored. A pop-up that is not removed pushes that data again on its next
				// StartAppear.
				bDisappaear = false;
				gameObject.SetActive(false);
				if (autoRemove) {
						Destroy(fadeScreen.gameObject);
						Destroy(gameObject);
				
				}
				
				buttonMgrData = ButtonMgr.PopButtonMgr();
				current = null;
				
				

		}
		
		public void UpdateDisappear ()
		{
				// The pop-up slides down 150 units per second until it is POP_UP_HEIGHT of the
				// view height below the camera's y.
				if (transform.position.y > Camera.main.transform.position.y - POP_UP_HEIGHT * CamUtils.GetHeight()) {
						transform.Translate(new Vector3(0, -150 * CustomTime.GetDeltaTime(), 0));			
				} else {
						SetDisappear();
				}
				return;
		}
		
		public void PushPopUp (string str)
		{
				
				// Shifts the history. Example: A pushes B, so prev=A; B pushes C, so prevPrev=A
				// and prev=B.
				if (prevPopUp != null) {
						Debug.Log("Already prev:" + prevPopUp);
			    		prevPrevPopUp = prevPopUp;
				}
				prevPopUp = gameObject.name;
				Debug.Log("Push:" + prevPopUp);
				
				// pauseGame is cleared so this pop-up's exit leaves the time scale alone. The path
				// str is loaded as given, without the "HUD/" prefix.
				pauseGame = false;
				StartDisappear();
				Instantiate(Resources.Load(str));

		}
		
		/// <summary>
		/// Like PushPopUp, but nothing is recorded in the history, so closing the new pop-up does
		/// not return here.
		/// </summary>
		public void SwitchPopUp (string str)
		{
				pauseGame = false;
				StartDisappear();
				Instantiate(Resources.Load(str));
		}
		
		bool existPrevPopUp()
		{
				if (prevPopUp != null)
						return true;
				
				return false;
		}
		
		public void PopPopUp ()
		{
				// With prev=B and prevPrev=A, closing C reopens B and leaves prev=A; closing B
				// then reopens A and clears prev.
				if (prevPrevPopUp != null) {
						Instantiate(Resources.Load("HUD/" + prevPopUp));
						Debug.Log("Instantiate PrevPrev :" + prevPopUp + " from :" + name);
			    		prevPopUp = prevPrevPopUp;
				
						prevPrevPopUp = null;
				} else if (prevPopUp != null) {
						Instantiate(Resources.Load("HUD/" + prevPopUp));
						Debug.Log("Instantiate Prev :" + prevPopUp + " from :" + name);
						prevPopUp = null;
				}
			
				StartDisappear();
		}
}
