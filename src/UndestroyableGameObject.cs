/*
 * Lazily creates one GameObject that survives scene loads, and adds a new UndestroyableGameObject
 * component to it on every call.
 */
using UnityEngine;

public class UndestroyableGameObject : MonoBehaviour
{
	#region UndestroyableGameObject
	private static GameObject myGameObject = null;
	
	// Use this for initialization
	void Start () {
	}
	
	public static UndestroyableGameObject GetUndestroyableGameObject()
	{
		if (myGameObject == null)
		{
			// Created only while none exists, and later calls reuse it.
			myGameObject = new GameObject();
			myGameObject.name = "UndestroyableGameObject";
			
			DontDestroyOnLoad(myGameObject);
		}
		
		return myGameObject.AddComponent<UndestroyableGameObject>();
	}
	#endregion
}
