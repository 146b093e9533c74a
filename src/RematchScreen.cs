/*
 * Runs the rematch selection screen for profile slot 1. It loads one portrait material per
 * opponent and shows locked opponents as question marks. Selecting a character updates the
 * portrait, name and purse. Activating an unlocked selection stores the fight in GameSession,
 * turns off input on the UI camera, fades out and loads the loader level. An empty curChar means
 * nothing can be started.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RematchScreen : MonoBehaviour {
	
	private string curChar;
	private int curMatch;
	
	public UITexture characterTexture;
	public UILabel opponentLabel;
	private BeastBoxingInfo charInfo;
	public Material silhouetteMaterial;
	private Dictionary<int, Material> rematchMaterials = new Dictionary<int, Material>();
	public GameObject fadeOutOverlay;
	
	public Animation[] selectionAnimations;
	
	public UILabel matchPurse;
	
	void Awake()
	{
		// Materials are keyed by match index and loaded from a Resources path built from each
		// character key; an asset that fails to load is stored as null.
		for(int i=0; i<GLO.NUM_OPPONENTS; i++)
		{
			string charName = BeastBoxingInfo.Instance.matchCharacters[i];
			rematchMaterials.Add(i,
				Resources.Load("RematchMaterials/"+charName,typeof(Material)) as Material
			);
		}
		// The profile must be loaded before the selection call below, because that call compares
		// against highestMatch.
		PlayerProfile.LoadProfile(1);

		// Hack to show portrait earlier
		OnCheckboxSelected("Pig");
	}
	
	// Use this for initialization
	void Start () 
	{
		// Go through each button, go through profile highest match to show/hide silhouettes
		HideUnmetCharacters();
	}
	
	void HideUnmetCharacters()
	{
		GameObject[] bustupImages = GameObject.FindGameObjectsWithTag("ThumbnailImage");
		foreach(GameObject go in bustupImages)
		{
			// Thumbnail names start with a one-based match number before the first dot, e.g.
			// 3.Name maps to index 2, which is locked while highestMatch is 2 or less.
			int matchNum = int.Parse(go.name.Split(new char[]{'.'})[0])-1;
			if(matchNum>=PlayerProfile.highestMatch)
			{
				UISlicedSprite uiss = go.GetComponentInChildren<UISlicedSprite>();
				uiss.spriteName = "Questionmark";
			}
		}
	}
	
	public void OnCheckboxSelected(string characterName)
	{
		// Names with no match entry are ignored and leave the display unchanged.
		if(!BeastBoxingInfo.Instance.characterToMatch.ContainsKey(characterName))
		{
			return;
		}
		// if the character isn't unlocked, show question marks
		int matchIndex = BeastBoxingInfo.Instance.characterToMatch[characterName];
		// An index equal to highestMatch counts as not yet reached, e.g. highestMatch 3 unlocks
		// indexes 0 to 2.
		if(matchIndex >= PlayerProfile.highestMatch)
		{
			characterTexture.material = silhouetteMaterial;
			characterTexture.MakePixelPerfect();
			opponentLabel.text = string.Format("[ffffff]{0:S}","???");
			
			curChar = string.Empty;
			curMatch = 0;

			matchPurse.text = string.Format("[ffffff]WINNER GETS: [FFB112]{0:S}","???");
		}
		else
		{
			foreach(Animation ani in selectionAnimations)
			{
				ani.Play();
			}
			characterTexture.material = rematchMaterials[matchIndex];
			characterTexture.MakePixelPerfect();
			curChar = characterName;
			curMatch = BeastBoxingInfo.Instance.characterToMatch[curChar];
			opponentLabel.text = "[ffffff]"+BeastBoxingInfo.Instance.characterNames[curChar].ToUpper();
			
			// The purse depends on the match, the profile's playthrough count and the profile's
			// interest value for that match.
			int purse = RematchPurseData.instance.GetValue(curMatch,PlayerProfile.playthroughs,PlayerProfile.GetActiveProfileMatchInterest(curMatch));
			
			matchPurse.text = "[ffffff]WINNER GETS: [FFB112]"+string.Format("{0:D}",purse)+" COINS";
		}
	}
	/// <summary>
	/// Once a launch begins, pressed stays set, so repeated activations do nothing.
	/// </summary>
	bool pressed;
	public IEnumerator OnCheckboxActive(string characterName) 
	{
		// Launch the game here
		if(curChar==string.Empty)
			yield break;
		
		if(pressed)
		{
			yield break;
		}
		pressed = true;
		GameSession.fightType = GameType.Rematch;
		GameSession.nextStageName = BeastBoxingInfo.Instance.levelNames[curMatch];
		GameSession.nextOpponentName = curChar;
		
		// Turning off every input type on this UI camera stops the screen from reacting during the
		// 1.5-second fade.
		UICamera uicam = UICamera.FindCameraForLayer(characterTexture.gameObject.layer);
		uicam.useMouse = false;
		uicam.useKeyboard = false;
		uicam.useController = false;
		uicam.useTouch = false;

		NGUITools.SetActive(fadeOutOverlay,true);
		yield return new WaitForSeconds(1.5f);
		Application.LoadLevel(GLO.loaderLevel);
	}
	
}
