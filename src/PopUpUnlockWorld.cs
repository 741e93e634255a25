/*
 * Tells the player how many stars a world needs. It appears on Start and adds nbStarsNeeded and a
 * period to the description. Buttons 1 and 2 do nothing beyond the base click handling.
 */
using UnityEngine;

public class PopUpUnlockWorld : PopUpBase
{
		public int nbStarsNeeded;
		public TextMesh desc;
		protected override void Start ()
		{
				base.Start();
				StartAppear();

				// += keeps the text set on the TextMesh and appends the number to it.
				desc.text += nbStarsNeeded.ToString () + ".";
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
						break;
				
				case 2:
						break;
				}
		}
}
