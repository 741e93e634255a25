using UnityEngine;
using System.Collections.Generic;

public class URLParser
{
	private Dictionary<string, string> mVal = new Dictionary<string, string>();
	
	/// <summary>
	/// A pair is stored when a later '&amp;' or '?' follows it, or at the end of the URL; the first
	/// separator only starts key collection. Dictionary.Add throws on a duplicate key.
	/// </summary>
	public URLParser(string URL)
	{
		string key = string.Empty;
		string val = string.Empty;
		bool beforeFirstSeparator = true;
		bool isKey = true;
		
		foreach (char c in URL.ToCharArray())
		{
			if (c == '&' || c == '?')
			{
				if (beforeFirstSeparator)
				{
					// one time
					key = string.Empty;
					beforeFirstSeparator = false;
				}
				else
				{
					isKey = true;
					Debug.Log("Add: " + key + " /" + val);
					mVal.Add(key, val);
					key = string.Empty;
					val = string.Empty;
				}
			}
			else if (c == '=')
			{
				isKey = false;
			}
			else if (isKey)
			{
				key += c;
			}
			else
			{
				val += c;
			}
		}
		if (!beforeFirstSeparator && key != string.Empty)
		{
			mVal.Add(key, val);
		}
	}
	
	public bool TryGetValue(string key, out string val)
	{
		return mVal.TryGetValue(key, out val);
	}
}
