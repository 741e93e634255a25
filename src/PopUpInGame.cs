/*
 * In-game menu that starts hidden, with its fade screen off. Buttons 0, 1 and 2 restore the
 * default time scale and start WaitAndReload. That coroutine closes the chain, fades the overlay
 * to opaque, waits for the fade and then loads a scene chosen by buttonClicked.
 */
using UnityEngine;
using System.Collections;

public class PopUpInGame : PopUp
{
		protected override void Start ()
		{
				base.Start();
				gameObject.SetActive(false);
				fadeScreen.gameObject.SetActive(false);
		}
		
		protected override void Update ()
		{
				base.Update();
		}
		
		private IEnumerator WaitAndReload ()
		{
				CloseAllPopUp();
				fadeScreen.SetAlphaGoal(1f);
			
				yield return new WaitForSeconds(1);
				// After the first second, the fade is polled every 0.25 s until it reports it has
				// finished.
				while (!fadeScreen.isFinished()) {
						yield return new WaitForSeconds(0.25f);
				}
			
				// Id 1 loads LevelSelect, and id 2 loads TitleScreen. Id 0 retries the current
				// level at the cost of a life, or goes to LevelSelect when no lives remain.
				if (buttonClicked.GetId() == 1) {
						Application.LoadLevel("LevelSelect");
				} else if (buttonClicked.GetId() == 0) {
						if (SavedProperties.GetRemainingLife() == 0) {
								Application.LoadLevel("LevelSelect");
						} else {
								SavedProperties.DecreaseRemainingLife();
								Application.LoadLevel(Application.loadedLevelName);
						}
				}
				if (buttonClicked.GetId() == 2) {
						Application.LoadLevel("TitleScreen");
				}
		}
		
		public override void ClickOnButton (Button _button)
		{
				base.ClickOnButton(_button);
				switch (_button.GetId()) {
				case 0:
				Time.timeScale = LevelSelectManager.GetDefaultTimeScale();
				StartCoroutine(WaitAndReload());
						break;
				case 1:
				Time.timeScale = LevelSelectManager.GetDefaultTimeScale();
				StartCoroutine(WaitAndReload());
						break;
				case 2:
				Time.timeScale = LevelSelectManager.GetDefaultTimeScale();
				StartCoroutine(WaitAndReload());
						break;
				}
		}
		
		/// <summary>
		/// For ids 0–2 the object stays active while WaitAndReload runs. It hides only when no
		/// button was clicked or the back button (-1) was used.
		/// </summary>
		protected override void SetDisappear ()
		{
				if (buttonClicked == null) {
						base.SetDisappear();
				} else if (buttonClicked.GetId() == -1) {
					base.SetDisappear();
				}
				
		}
}
