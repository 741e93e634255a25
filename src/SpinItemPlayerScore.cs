/*
 * One ranked score entry in a horizontal spin: SetInfo fills name, position and preformatted score
 * text, and swaps the portrait material only when one is given.
 */
using UnityEngine;

public class SpinItemPlayerScore : HorizSpinItem {
	public TextMesh nameText;
	public TextMesh scoreText;
	public TextMesh positionText;
	public GameObject portrait;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public override void SetSelected(bool b){
		base.SetSelected(b);
	}
	
	public void SetInfo(Material mat, string name, int pos, string score){
		nameText.text = name;
        if (mat != null) {
            portrait.renderer.material = mat;
        }
		positionText.text = pos.ToString();
		scoreText.text = score;
	}
}
