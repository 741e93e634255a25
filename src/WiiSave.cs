/*
 * A plain class, not a MonoBehaviour, so Unity does not call its Update, and Save has no body.
 */
using UnityEngine;

public class WiiSave
{
	public WiiSave()
	{}
	
	public static void Save()
	{
	}
	
	void Update ()
	{
	
	}
}
