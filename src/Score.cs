/*
 * Keeps the level score in static fields so static brick callbacks can add points while a
 * MonoBehaviour redraws the HUD. Awake subscribes to the level manager: setup end records the gold
 * count and a maximum score, and winning adds a bonus per remaining projectile. Brick events score
 * with a multiplier that grows per gold brick. Changes only set needUpdate, and Update copies
 * score and remaining gold to the text meshes on the next frame.
 */
using UnityEngine;
using System;

public class Score : MonoBehaviour {
    // Points resdistribution
    private const int POINTS_HIT1 = 100;
    private const int POINTS_HIT3 = 300;
    private const int POINTS_HITGOLD = 500;
    private const int POINTS_REMAINING_PROJECTILE = 10000;
	
	public TextMesh scoreTxt;
    public TextMesh TextRemaining;
	/// <summary>
	/// Start resets most of these; nbInitialGold and remainingGold are set only by level and brick
	/// events.
	/// </summary>
	private static bool needUpdate;
    private static int score;
    private static int nbInitialGold = 0;
    private static int remainingGold;
    private static int multiplier; // for multiplying the points depending on how many gold bricks destroyed
    private static int maxScore;
    private static int bonusLife;
    private static bool usedSpell;

    void Awake() {
        LevelManager.GetInstance().EndSetup += OnLevelSetupEnded;
        LevelManager.GetInstance().eventLevelWinner += OnLevelWinner;
    }

    public static void SetUsedSpell() { usedSpell = true; }
    public static bool HasUsedSpell() { return usedSpell; }
	
	// Use this for initialization
	void Start () {
		scoreTxt.text = "0";
		score = 0;
        multiplier = 1;
        maxScore = 0;
        bonusLife = 0;
        usedSpell = false;
		needUpdate = false;

        // Placing the text to the right position
        transform.position = new Vector3(CamUtils.GetRightViewPos() - CamUtils.GetHeight() * 0.0486f, CamUtils.GetTopViewPos() - CamUtils.GetHeight() * 0.1175f, transform.position.z);
        transform.localScale = new Vector3(CamUtils.GetHeight() * 0.035f, CamUtils.GetHeight() * 0.035f, 1);
	}
	
	// Update is called once per frame
	void Update () {
		if(needUpdate){
			scoreTxt.text = score.ToString();
            TextRemaining.text = remainingGold.ToString();
			needUpdate = false;

		}
	}

	public static int GetInitialNbGold() { return nbInitialGold; }
	
	void AddToScore(int pts){
        score += pts;
		needUpdate = true;

    }
	
	public static int GetBonusLife(){
		return (bonusLife);
	}
	
	void OnLevelWinner(System.Object obj, int e){
		// Remaining projectiles count both as bonus lives and at 10000 points each, e.g. 2 left
		// adds 20000.
		bonusLife = LevelManager.GetInstance().GetNbProjectiles();
		AddToScore(LevelManager.GetInstance().GetNbProjectiles() * POINTS_REMAINING_PROJECTILE);
	}

    void OnLevelSetupEnded(System.Object obj, int e) {
        ComputeMaxScore();
        nbInitialGold = BrickMgr.GetInstance().GetNbGold();
        TextRemaining.text = BrickMgr.GetInstance().GetNbGold().ToString();
    }

    private void ComputeMaxScore() {
        int nbGold = BrickMgr.GetInstance().GetNbGold();
        int nbNoGold = BrickMgr.GetInstance().GetNbNoGold();

        // Loops start at 1 and stop before nbGold, so with nbGold = 3 this adds 1*500 + 2*500 = 1500.
        for (int i = 1; i < nbGold; i++)
            maxScore += (i * POINTS_HITGOLD);

        // Each non-gold brick except one adds nbGold * 100, using the gold count as multiplier.
        for (int i = 1; i < nbNoGold; i++)
            maxScore += (nbGold * POINTS_HIT1);

        Debug.Log("Max:" + maxScore);
    }

    /// <summary>
    /// Unlisted types score 0.
    /// </summary>
    private static int GetPointsFromType(Brick.BrickType t) {
        switch (t) {
            case Brick.BrickType.HIT1:
                return POINTS_HIT1;

            case Brick.BrickType.HIT3:
                return POINTS_HIT3;

            case Brick.BrickType.GOLD:
                return POINTS_HITGOLD;

            default: return 0;
        }
    }

    public static int GetScore() {
        return score;
    }

    public static void OnBrickEnable(GameObject obj, Brick.BrickType t) {
        if (t == Brick.BrickType.GOLD) {
            // Remaining gold is the manager's current gold count minus one and changes only when a
            // gold brick fires.
            remainingGold = BrickMgr.GetInstance().GetNbGold() - 1;
        }

        // With no gold counted by the manager, the brick scores nothing and no popup is made.
        if (BrickMgr.GetInstance().GetNbGold() == 0)
            return;

        int pts = GetPointsFromType(t);

        // The multiplier rises before scoring, so from 1 the first gold scores 2 x 500 = 1000 and
        // a following HIT3 scores 2 x 300 = 600.
        if (pts == POINTS_HITGOLD)
            multiplier++;

        score += (pts * multiplier);

        // Popup text reads like "2x 300".
        string str = string.Empty + multiplier + "x " + pts;

        GameObject brickScore = (GameObject)Instantiate(Resources.Load("HUD/BrickScore"));
        brickScore.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y, brickScore.transform.position.z);
        // Shifts the popup one unit below the brick.
        brickScore.transform.Translate(0, -1, 0);

        // Writes the same text to each child's TextMesh.
        for(int i = 0; i < brickScore.transform.childCount; i++){
			brickScore.transform.GetChild(i).gameObject.GetComponent<TextMesh>().text = str;
		}

        needUpdate = true;
    }
}
