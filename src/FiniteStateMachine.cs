using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Finite state machine: declared transitions between states, each with its callbacks.
/// </summary>
public class FiniteStateMachine <S>
{
	/// <summary>
	/// The callbacks of each declared transition.
	/// </summary>
	private Dictionary<StateTransition<S>, StateTransitionCallBack> mTransitions = new Dictionary<StateTransition<S>, StateTransitionCallBack>();
	/// <summary>
	/// The current state.
	/// </summary>
	private S mState;
	/// <summary>
	/// The transition that led to the current state (null before the first one).
	/// </summary>
	private StateTransitionCallBack mCurrent;

	/// <summary>
	/// Initialise the machine in the specified state.
	/// </summary>
	public void Initialise(S state)
	{
		mState = state;
		mCurrent = null;
	}

	/// <summary>
	/// Declares the transition from one state to another; any callback may be null.
	/// </summary>
	public void AddTransition(S from, S to, Callback onInit, Callback onUpdate, Callback onExit)
	{
		mTransitions[new StateTransition<S>(from, to)] = new StateTransitionCallBack(onInit, onUpdate, onExit);
	}

	/// <summary>
	/// Moves to the specified state when the pair is declared; else logs it and stays.
	/// </summary>
	public void Advance(S state)
	{
		StateTransitionCallBack next;
		if (!mTransitions.TryGetValue(new StateTransition<S>(mState, state), out next))
		{
			Debug.Log("No transition from " + mState + " to " + state);
			return;
		}
		if (mCurrent != null)
		{
			mCurrent.onExit();
		}
		mState = state;
		mCurrent = next;
		mCurrent.onInit();
	}

	/// <summary>
	/// Gets the current state.
	/// </summary>
	public S GetState()
	{
		return mState;
	}

	/// <summary>
	/// Runs the update callback of the transition that led to the current state.
	/// </summary>
	public void Update()
	{
		if (mCurrent != null)
		{
			mCurrent.onUpdate();
		}
	}
}
