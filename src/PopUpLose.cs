/*
 * Defeat pop-up that appears on Start. Buttons 1 and 3 run WaitAndReload: it closes the chain,
 * fades to opaque, then reloads the current level for id 1 or loads LevelSelect for id 3.
 */
using UnityEngine;
using System.Collections;

public class PopUpLose : PopUpBase
{				
		protected override void Start ()
		{
				base.Start();
				StartAppear();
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
				while (!fadeScreen.isFinished()) {
						yield return new WaitForSeconds(0.25f);
				}
			
				if (buttonClicked.id == 1) {
						Application.LoadLevel(Application.loadedLevelName);
				} else if (buttonClicked.id == 3) {
						Application.LoadLevel("LevelSelect");
				}
		}
		
		private void TryBuyContinue ()
		{
				// A continue costs a fixed 100 credits. If enough credits are held, they are
				// spent, LevelManager handles the continue and the chain closes. Otherwise the
				// credits menu opens.
				int cost = 100;
				if (PlayerPrefs.GetInt("Credit") >= cost) {
						PlayerPrefs.SetInt("Credit", PlayerPrefs.GetInt("Credit") - cost);
						LevelManager.GetInstance().PlayerBuyContinue();
						CloseAllPopUp();
				} else {
						PushPopUp("HUD/MenuCredits");
				}
		}
		
		public override void ClickOnButton (Button _button)
		{
				base.ClickOnButton(_button);
				switch (_button.GetId()) {
				case 1:
						StartCoroutine(WaitAndReload());
						break;
						
				case 3: 
				StartCoroutine(WaitAndReload());
						break;
				}
		}
		
		/// <summary>
		/// Left empty, so the pop-up is never hidden and ButtonMgr is never popped after it slides
		/// out.
		/// </summary>
		protected override void SetDisappear ()
		{
				
		}
}
