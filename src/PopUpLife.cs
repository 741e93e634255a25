/*
 * Life pop-up that appears on Start. Button 1 opens the buy-life menu through PushPopUp, so
 * backing out of that menu reopens this one.
 */
using UnityEngine;

public class PopUpLife : PopUpBase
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
		
		public override void ClickOnButton (Button _button)
		{
				base.ClickOnButton(_button);
				switch (_button.GetId()) {
				
				case 1:
						PushPopUp("HUD/MenuBuyLife");
						break;
				
				case 2: 
						break;
				}
		}
}
