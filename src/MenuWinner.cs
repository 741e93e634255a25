/*
 * Fills the win screen from LevelManager, showing as many stars as earned along with the score and
 * life bonus.
 */
using UnityEngine;

public class MenuWinner : MonoBehaviour
{
	public TextMesh lifeBonus;
	public TextMesh score;
	
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;
	
	void Start ()
	{
        // Stars are hidden from the top down; counts above 2 leave all three visible.
        if (LevelManager.GetInstance().GetNbStars() == 0)
        {
            star1.SetActive(false);
            star2.SetActive(false);
            star3.SetActive(false);
        }
        else if (LevelManager.GetInstance().GetNbStars() == 1)
        {
            star2.SetActive(false);
            star3.SetActive(false);
        }
        else if (LevelManager.GetInstance().GetNbStars() == 2)
        {
            star3.SetActive(false);
        }
			
		score.text = LevelManager.GetInstance().GetScore();
		// += appends the bonus after whatever label text is already set.
		lifeBonus.text += LevelManager.GetInstance().GetBonus();
	}
}
