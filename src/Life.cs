/*
 * Writes the remaining life count once at Start into whichever text fields are assigned; the empty
 * Update override keeps the base countdown from being shown.
 */
using UnityEngine;

public class Life : NextLifeTimeDisplay
{
	public GUIText guiNbLife;
	public GUIText guiTimeLife;
    public TextMesh nbLifeTextMesh;

	protected override void Start()
	{
        base.Start();

		if (guiNbLife != null)
			guiNbLife.text = SavedProperties.GetRemainingLife().ToString();

        if (nbLifeTextMesh != null)
            nbLifeTextMesh.text = SavedProperties.GetRemainingLife().ToString();
	}

	void DisplayFull ()
	{
		// Each field is written only if assigned.
		if (guiTimeLife != null)
			guiTimeLife.text = "FULL";

        if (textMesh != null)
            textMesh.text = "FULL";
    }

	protected override void Update()
	{
    }
}
