/*
 * Each frame computes the time left until the shared dateNextLife, formats it as mm:ss and writes
 * it to textMesh if assigned; the getters return the last computed values.
 */
using UnityEngine;

public class NextLifeTimeDisplay : MonoBehaviour
{
	private string nextLifeTimeDisplay;
	/// <summary>
	/// Static, so every display counts down to the same moment.
	/// </summary>
	public static System.DateTime dateNextLife; // Next life Date

    private System.TimeSpan remainingTime;

    public TextMesh textMesh;
	
	protected virtual void Start()
	{
			
	}
	
	protected virtual void Update()
	{		
		remainingTime = dateNextLife - System.DateTime.Now;
		
		// Only the Minutes and Seconds parts are used, so hours are dropped: 1 h 5 min 3 s shows
		// as "05:03".
		string strMin = (remainingTime.Minutes < 10) ? "0" + remainingTime.Minutes.ToString() : remainingTime.Minutes.ToString();
		string strSec = (remainingTime.Seconds < 10) ? "0" + remainingTime.Seconds.ToString() : remainingTime.Seconds.ToString();
	
		nextLifeTimeDisplay = strMin + ":" + strSec;

        if (textMesh)
            textMesh.text = nextLifeTimeDisplay;
	}

	public string GetStringNextLifeTimeDisplay()
	{
		return nextLifeTimeDisplay;
	}

    public System.TimeSpan GetNextLifeRemainingTimeSpan ()
    {
        return remainingTime;
    }
}
