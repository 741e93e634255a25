/*
 * Offers extra lives. It shows the stored "Credit" count and spellCost on its two buttons and
 * appears at once. Button 1 opens the credits menu through PushPopUp. Button 2 tries the purchase.
 */
using UnityEngine;




public class PopUpBuyLife : PopUpBase
{
		public Button buyMoney;
		public Button buySpell;
		public int spellCost;
		public TextMesh textDesc;
		
		protected override void Start ()
		{
				base.Start();
				buyMoney.SetLabel(""+PlayerPrefs.GetInt("Credit"));
				buySpell.SetLabel(""+spellCost);
				StartAppear();
		}
		
		protected override void Update ()
		{
				base.Update();
		}
		
		private void TryBuyItem ()
		{
				// Example: 120 credits and spellCost 100 leave 20 credits and 5 lives, then the
				// whole pop-up chain closes. With fewer credits than the cost, the credits menu
				// opens instead.
				if (PlayerPrefs.GetInt("Credit") >= spellCost) {
						PlayerPrefs.SetInt("Credit", PlayerPrefs.GetInt("Credit") - spellCost);
						SavedProperties.SetRemainingLife(5);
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
						PushPopUp("HUD/MenuCredits");
						break;
						
				case 2:
						TryBuyItem();
						break;
				}
		}
}
