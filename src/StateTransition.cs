using UnityEngine;

/// <summary>
/// State transition.
/// </summary>
public class StateTransition <S> : System.IEquatable<StateTransition<S>>
{
	/// <summary>
	/// The m init state.
	/// </summary>
	protected S mInitState;
	/// <summary>
	/// The m end state.
	/// </summary>
	protected S mEndState;

	/// <summary>
	/// Initializes a new instance of the <see cref="StateTransition`1"/> class.
	/// </summary>
	public StateTransition ()
	{
		
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="StateTransition`1"/> class.
	/// </summary>
	/// <param name='init'>
	/// Init.
	/// </param>
	/// <param name='end'>
	/// End.
	/// </param>
	public StateTransition (S init, S end)
	{
		this.mInitState = init;
		this.mEndState = end;
	}

	/// <summary>
	/// Equals the specified other.
	/// </summary>
	/// <param name='other'>
	/// Other.
	/// </param>
	public bool Equals (StateTransition<S> other)
	{
		if (object.ReferenceEquals(null, other))
		{
			return false;
		}
		
		if (object.ReferenceEquals(this, other))
		{
			return true;
		}
		
		// Equality compares both ends by value, so separately built transitions with the same
		// states match as dictionary keys.
		return object.Equals(mInitState, other.GetInitState()) && object.Equals(mEndState, other.GetEndState());
	}

	/// <summary>
	/// Gets the hash code.
	/// </summary>
	/// <returns>
	/// The hash code.
	/// </returns>
	public override int GetHashCode ()
	{
		// A null end gives hash 0; Equals still has to tell such transitions apart.
		if (mInitState == null || mEndState == null)
			return 0;
		
		// The combination depends on order: hashes 1 then 2 give (17*23+1)*23+2 = 9018, while 2
		// then 1 give 9040.
		int hash = 17;
		hash = hash*23+mInitState.GetHashCode();
		hash = hash*23+mEndState.GetHashCode();
		return hash;
	}

	/// <summary>
	/// Gets the init state.
	/// </summary>
	/// <returns>
	/// The init state.
	/// </returns>
	public S GetInitState(){
		return mInitState;
	}
	
	/// <summary>
	/// Gets the end state.
	/// </summary>
	/// <returns>
	/// The end state.
	/// </returns>
	public S GetEndState(){
		return mEndState;
	}
}
