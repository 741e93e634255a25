/*
 * Spell store that starts hidden and shows the count of captured ghosts, which serves as its
 * currency. Any button other than -1 restores the default time scale and tries to buy the
 * SpellInfo on that button's parent. A purchase refreshes the label and unlocks ACHIEVEMENT_7 once
 * all six listed spell types have stock.
 */
using UnityEngine;

public class PopUpStore : PopUp
{
		public TextMesh stringNbGhost;
		
		protected override void Start ()
		{
				base.Start();
				
				UpdateLabelGhostCaptured();
				
				gameObject.SetActive(false);
				fadeScreen.gameObject.SetActive(false);
				// Scales to camera height / 8 and keeps the current y/x ratio. Example: camera
				// height 16 and scale (1, 0.5, 1) give (2, 1, 1).
				transform.localScale = new Vector3(CamUtils.GetCameraHeight() / 8, transform.localScale.y / transform.localScale.x * CamUtils.GetCameraHeight() / 8, transform.localScale.z);
				
				// Assigned after base.Start, so the value applies only to overlay activations that
				// happen later.
				fadeScreenAlphaOutGoal = 0.85f;
		}
		
		protected override void Update ()
		{
				base.Update();
		}
		
		protected void UpdateLabelGhostCaptured ()
		{
				stringNbGhost.text = SavedProperties.GetNbGhostsCaptured().ToString();
		}
		
		public override void ClickOnButton (Button _button)
		{
				base.ClickOnButton(_button);
		
				switch (_button.GetId()) {
				case -1:
						Time.timeScale = LevelSelectManager.GetDefaultTimeScale();
						Debug.Log("Clic on 0");
						break;
						
				default:
						Time.timeScale = LevelSelectManager.GetDefaultTimeScale();
						// Expects each buy button to sit under an object holding a SpellInfo.
						// TryToBuySpell handles a missing one.
						TryToBuySpell(_button.transform.parent.GetComponent<SpellInfo>());
						break;
				}
		}
		
		protected bool TryToBuySpell (SpellInfo spellInfo)
		{

				if (spellInfo == null) {
						Debug.LogError("spellInfo is Null");
						return false;
				}
				
				// A cost equal to the count is allowed. Example: cost 3 with 5 ghosts adds one
				// stock and leaves 2 ghosts.
				if (spellInfo.GetCost() <= SavedProperties.GetNbGhostsCaptured()) {
						spellInfo.AddStock(1);
						SavedProperties.RemoveNbGhostsCaptured(spellInfo.GetCost());
						UpdateLabelGhostCaptured();

						// The trophy needs at least one of each of the six spell types in stock.
						if (SavedProperties.GetStock(Spell.SpellType.BOMBER) > 0 &&
							SavedProperties.GetStock(Spell.SpellType.GOLD_ONLY) > 0 &&
							SavedProperties.GetStock(Spell.SpellType.HOMING) > 0 &&
							SavedProperties.GetStock(Spell.SpellType.LARGE_TOUCH) > 0 &&
							SavedProperties.GetStock(Spell.SpellType.MULTI_BALL) > 0 &&
							SavedProperties.GetStock(Spell.SpellType.PASS_THROUGH) > 0)
							SavedProperties.UnlockTrophy(SavedProperties.Achievement.ACHIEVEMENT_7);

						return true;
				}
				return false;

		}
		
		/// <summary>
		/// Stays active after a buy button is clicked. It hides only on close without a button or
		/// through the back button (-1).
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
