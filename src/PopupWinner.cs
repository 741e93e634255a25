/*
 * Victory pop-up that is rescaled to camera height / 10, marked autoRemove and shown at once.
 * Button 1 runs GoToMenu: it closes the chain, fades to opaque, waits for the fade, then saves
 * progress through LevelManager and loads LevelSelect.
 */
using UnityEngine;
using System.Collections;

public class PopupWinner : PopUp
{				
		public Button buttonNext;
		
		protected override void Start ()
		{
				base.Start();
				transform.localScale = new Vector3(CamUtils.GetCameraHeight() / 10, transform.localScale.y / transform.localScale.x * CamUtils.GetCameraHeight() / 10, transform.localScale.z);
				autoRemove = true;
				StartAppear();
		}
		
		protected override void Update ()
		{
				base.Update();
		}
		
		private IEnumerator GoToMenu ()
		{
				CloseAllPopUp();
				fadeScreen.SetAlphaGoal(1f);
			
				yield return new WaitForSeconds(1);
				// Progress is saved only after the fade finishes, so the screen is fully covered
				// before the save and the scene load.
				while (!fadeScreen.isFinished()) {
						yield return new WaitForSeconds(0.25f);
				}
				Debug.Log("Begin Save Progress");
				LevelManager.GetInstance().SaveProgress();
				Debug.Log("End Save Progress");
				Application.LoadLevel("LevelSelect");
		}
		
		public override void ClickOnButton (Button _button)
		{
				base.ClickOnButton(_button);
				switch (_button.GetId()) {
				
				case 1:
						StartCoroutine(GoToMenu());
						break;
				}
		}
		
		/// <summary>
		/// Left empty, so the pop-up stays active off-screen until the scene changes.
		/// </summary>
		protected override void SetDisappear ()
		{
				
		}
}
