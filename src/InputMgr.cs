using UnityEngine;

/// <summary>
/// Static key checks; each is true only on the frame a listed key goes down.
/// </summary>
public class InputMgr{

public static bool IsButtonSelectUp()
{
	if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.UpArrow))
	{
		return true;
	}
	
	return false;
}

public static bool IsButtonSelectDown()
{
	if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.DownArrow))
	{
		return true;
	}
	
	return false;
}

public static bool IsButtonValidationDown()
{
	if (Input.GetKeyDown(KeyCode.Return))
	{
		return true;
	}
	
	return false;
}
}
