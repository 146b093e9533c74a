using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Requests to the game's API at GLO.apiEndpoint: the fields go as a form post, the JSON reply
/// lands in lastResponse, and lastError holds the transport error or the reply's "error" text
/// (null on success).
/// </summary>
public class GHAPI
{
	public Hashtable lastResponse;
	public string lastError;

	private static GHAPI _instance;
	public static GHAPI instance
	{
		get
		{
			if (_instance == null)
				_instance = new GHAPI();
			return _instance;
		}
	}

	public IEnumerator MakeRequest(SortedDictionary<string, string> args)
	{
		WWWForm form = new WWWForm();
		foreach (KeyValuePair<string, string> field in args)
			form.AddField(field.Key, field.Value);

		WWW www = new WWW(GLO.apiEndpoint, form);
		yield return www;

		lastResponse = null;
		lastError = www.error;
		if (lastError == null)
		{
			lastResponse = MiniJSON.jsonDecode(www.text) as Hashtable;
			if (lastResponse == null)
				lastError = "Unreadable reply: " + www.text;
			else if (lastResponse.ContainsKey("error"))
				lastError = (string)lastResponse["error"];
		}
	}
}
