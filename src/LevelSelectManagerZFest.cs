/*
 * Concrete level-select manager for 5 worlds of 20 levels, adding ambient light tiers by
 * progression and cut scenes at world boundaries.
 */
using UnityEngine;

public class LevelSelectManagerZFest : LevelSelectManager
{
	public LevelSelectManagerZFest() {}

	protected override void Start()
	{
		base.Start();
	}
	
	protected override void Update()
	{
		base.Update();

    }

    protected override int GetNbWorlds()
    {
        return 5;
    }

    protected override int GetNbLevelsInAWorld()
    {
        return 20;
    }

    protected override void ManageAmbiantLight()
    {
        // Thresholds are checked from highest down: progression 30 gives the blue light, above 50
        // up to 100 gives white, and above 100 gives the reddish tint.
        if (SavedProperties.GetProgression() > 100)
            RenderSettings.ambientLight = new Color(0.854902f, 0.6392157f, 0.6392157f);
        else if (SavedProperties.GetProgression() > 75)
            RenderSettings.ambientLight = new Color(1.0f, 1.0f, 1.0f);
        else if (SavedProperties.GetProgression() > 50)
            RenderSettings.ambientLight = new Color(1.0f, 1.0f, 1.0f);
        else if (SavedProperties.GetProgression() > 25)
            RenderSettings.ambientLight = new Color(0.3921569f, 0.3686275f, 1.0f); // ambient blue light
        else
            RenderSettings.ambientLight = new Color(1.0f, 1.0f, 1.0f); // default light	
    }

    protected override string GetCutSceneString(int level)
    {
        // Level 101 follows the last level (5 × 20 + 1), and TryToLoadLevel plays it with
        // nextLevelToLoad set to -1; levels without a case load directly.
        switch(level)
        {
            case 1: return "CutScene_001";
            case 20: return "CutScene_002";
            case 40: return "CutScene_003";
            case 60: return "CutScene_004";
            case 80: return "CutScene_005";
            case 101: return "CutScene_006";
            default: return null;
        }
    }
}
