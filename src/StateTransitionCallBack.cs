using UnityEngine;

/// <summary>
/// State transition call back.
/// </summary>
public class StateTransitionCallBack {

	/// <summary>
	/// The call back on init.
	/// </summary>
	private Callback callBackOnInit;
	/// <summary>
	/// The call back on update.
	/// </summary>
	private Callback callBackOnUpdate;
	/// <summary>
	/// The call back on exit.
	/// </summary>
	private Callback callBackOnExit;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="StateTransitionCallBack"/> class.
	/// </summary>
	/// <param name='onInit'>
	/// On init.
	/// </param>
	/// <param name='onUpdate'>
	/// On update.
	/// </param>
	/// <param name='onExit'>
	/// On exit.
	/// </param>
	public StateTransitionCallBack (Callback onInit, Callback onUpdate, Callback onExit)
	{
		// Any callback may be null, and the matching on* call then does nothing, so a state
		// supplies only the phases it needs.
		callBackOnInit = onInit;
		callBackOnUpdate = onUpdate;
		callBackOnExit = onExit;
	}
	
	/// <summary>
	/// Ons the init.
	/// </summary>
	public void onInit()
	{
		if (callBackOnInit != null)
		{
			callBackOnInit();
			
		}
	}
	
	/// <summary>
	/// Ons the update.
	/// </summary>
	public void onUpdate()
	{
		if (callBackOnUpdate != null)
		{
			callBackOnUpdate();
		}
	}
	
	/// <summary>
	/// Ons the exit.
	/// </summary>
	public void onExit()
	{
		if (callBackOnExit != null)
		{
			callBackOnExit();
		}
	}
}
