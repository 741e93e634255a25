/*
 * Opens and closes treasure caskets that share a static list. The first casket to start subscribes
 * its OnEndTurn to the level's EndTurn event, and that handler reopens every casket in the list.
 * When a projectile closes a casket, SetClose sets the static bNext, so the next end of turn is
 * skipped and the caskets reopen on the turn after.
 */
using UnityEngine;
using System.Collections.Generic;

public class Casket : MonoBehaviour {	
	
	public GameObject gameObjectOpen;
	public GameObject gameObjectClose;

	public GameObject dustPartOpen;
	public GameObject dustPartClose;

	private bool bOpen=false;


	private static System.Collections.Generic.List<Casket> casketList=new List<Casket>();

	static bool bNext=false;

	void Start()
	{

		if(casketList.Count == 0)
		{
			LevelManager.GetInstance().EndTurn += OnEndTurn;
		}
		
		casketList.Add(this);

		SetOpen();
	}

	void OnEndTurn(Object obj,int e)
	{
		Debug.Log("OnEndTurn");
		// bNext is consumed here, so one close delays the reopening by exactly one turn.
		if(bNext)
		{
			Debug.Log("Wait next to open");
			bNext=false;
			return;
		}
		else
		{
			SetOpenAll();			
			Debug.Log("On ouvre");
		}
	}


	
	void OnDestroy()
	{
		casketList.Remove(this);
	}
	
	public void SetOpenAll()
	{
		foreach(Casket casket in casketList )
		{
			casket.SetOpen();	
		}
	}
	
	public void SetOpen()
	{
		if(!bOpen)
		{
			dustPartOpen.particleSystem.Play();
			gameObjectClose.SetActive(false);
			gameObjectOpen.SetActive(true);
			FXManager.PlayOpenBox();
			bOpen=true;
		}
	}
	
	public void SetClose()
	{
		// Reset in order to open next box
		bOpen=false;
		bNext=true;

		dustPartClose.particleSystem.Play();
		gameObjectClose.SetActive(true);
		gameObjectOpen.SetActive(false);
		FXManager.PlayCloseBox();
	}
	
	public bool IsOpen()
	{
		return bOpen;
	}
	
	void Update()
	{
	}

	/// <summary>
	/// Returns true when no casket in the list is open, including when the list is empty.
	/// </summary>
	public static bool isAllClose()
	{
		bool returnValue=true;
		foreach( Casket casket in casketList)
		{
			if(casket.IsOpen()) { returnValue=false; }
		}
		return returnValue;
	}
}
