/*
 * Loads per-character match data from the Resources text asset _levelorder. The data goes into
 * arrays indexed by line and dictionaries keyed by the character key in the first field. The
 * Instance property creates a holder object on first use; adding the component already runs the
 * load in Awake, and the _inited flag makes the explicit second call return at once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BeastBoxingInfo : MonoBehaviour
{
	public Dictionary<string, string> characterNames = new  Dictionary<string, string>();
	public string[] matchCharacters;

	public string[] levelNames;

	public int[] levelIndices;
	
	private static BeastBoxingInfo _instance;
	
	public Dictionary<string, string> characterModels = new Dictionary<string,string>();	
	public Dictionary<string, string> characterMusic = new Dictionary<string, string>();	
	public Dictionary<string, int> characterToMatch = new Dictionary<string, int>();

	private bool _inited;

	public static BeastBoxingInfo Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject gameObject = new GameObject("BeastBoxingInfo");
				_instance = (BeastBoxingInfo)gameObject.AddComponent (typeof (BeastBoxingInfo));
				_instance.LoadCharacterData();
			}
			return _instance;
		}
	}

	void Awake()
	{ 
		LoadCharacterData();
	}

	public void LoadCharacterData()
	{
		// The flag limits parsing to one pass per component, so Add never meets keys left from an
		// earlier pass.
		if(_inited)
			return;

		TextAsset textAsset = (TextAsset)Resources.Load("_levelorder", typeof(TextAsset));
		
		if(!textAsset)
		{
			Debug.LogError("Couldn't load text file Resources/_levelorder.txt");
		}
		
		// Every line must have six colon-separated fields and a unique first field, or parsing
		// throws; a trailing newline is trimmed first.
		string[] data = textAsset.text.TrimEnd().Split("\n"[0]);
		int i = 0;
		matchCharacters = new string[data.Length];
		characterNames.Clear();
		levelIndices = new int[data.Length];
		levelNames = new string[data.Length];
		characterModels.Clear();
		
		for(; i < data.Length; i++)
		{
			string[] fields = data[i].Split(":"[0]);
			
			matchCharacters[i] = fields[0];
			
			characterNames.Add(fields[0], fields[1]);
			
			// int.Parse throws on a non-numeric third field.
			levelIndices[i] = int.Parse(fields[2]);
			
			levelNames[i] = fields[3];
			
			characterModels.Add(fields[0], fields[4]);
			
			characterMusic.Add(fields[0], fields[5]);
			
			characterToMatch.Add(fields[0], i);
		}
		_inited = true;
	}
}
