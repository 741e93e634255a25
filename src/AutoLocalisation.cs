/*
 * Once in Awake, replaces the text of any attached GUIText or TextMesh with Localisation.GetLoc of
 * that text, used as the key.
 */
using UnityEngine;

public class AutoLocalisation : MonoBehaviour {

	void Awake () {
		if(gameObject.guiText != null)
		{
			gameObject.guiText.text = Localisation.GetLoc(gameObject.guiText.text);
		}

		TextMesh textMesh = gameObject.GetComponent<TextMesh>();
		if(textMesh != null)
		{
			textMesh.text = Localisation.GetLoc(textMesh.text);
		}
	}
}
