/*
 * Loads a JSON table of display strings for the system language from Resources, with French,
 * Spanish and German files and English for any other language, and looks ids up in it. GetLoc
 * loads on first use and returns the id itself when the table or key is missing.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public static class Localisation
{
	
	private static bool bInit = false;
	
	private static Dictionary<string, object> dicLoc = null;
	
	public static void Init()
	{
		TextAsset txLocAsset = null;

        if (Application.systemLanguage == SystemLanguage.French)
        {
            txLocAsset = (TextAsset)Resources.Load("HUD/Localisation/fr", typeof(TextAsset));
        }
        else if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            txLocAsset = (TextAsset)Resources.Load("HUD/Localisation/es", typeof(TextAsset));
        }
        else if (Application.systemLanguage == SystemLanguage.German)
        {
            txLocAsset = (TextAsset)Resources.Load("HUD/Localisation/de", typeof(TextAsset));
        }
        else
        {
            txLocAsset = (TextAsset)Resources.Load("HUD/Localisation/en", typeof(TextAsset));
        }
		
		// A missing asset leaves bInit false, so each later GetLoc retries the load.
		if (txLocAsset == null)
		{
			return;
		}
		
		// dictionaryFromJson is an extension method from the Prime31 namespace.
		dicLoc = txLocAsset.text.dictionaryFromJson();
		
		bInit = true;
	}
	
	public static string GetLoc(string id)
	{
		if (bInit == false)
		{
			Init();
		}
		
		if (dicLoc != null)
		{
			if (dicLoc.ContainsKey(id))
			{
				// Values are stored as objects, so non-string JSON values come back through
				// ToString.
				return dicLoc[id].ToString();
			} 
		}
		
		return id;
		
	}
}
