/*
 * Plays scripted dialogue between two portraits. RunDialogue loads a text resource chosen by
 * dialogue type and character, parses each non-empty row into a sprite name, a side and a text,
 * and starts the first NextStep. Each later NextStep call reverses the previous portrait's tweens
 * and waits for them. It then shows the next row on the left or right portrait with a fresh
 * TypewriterEffect and plays that side's tweens in. When the rows run out, or Skip is called,
 * HideDialogue fades out, resets the portraits and sends doneMessage with the dialogue type to
 * doneTarget.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public enum DialogueType
{
	PreFightDialogue,
	PostFightDialogue,
	FlashbackDialogue,
	TutorialDialogue,
	Prematch,
	PostmatchWin,
	PostmatchLoss,
	Intro,
	Victory,
	Defeat
};

public class StoryManagerNew : MonoBehaviour {

	public GameObject playerReadyPrefab, playerDefeatedPrefab;

	/// <summary>
	/// One parsed dialogue row: leftOrRight 0 selects the left portrait, and any other number
	/// selects the right one.
	/// </summary>
	[System.Serializable]
	public class DialogueLine
	{
		public string spriteName;
		public int leftOrRight;
		public string text;
	}

	protected bool displaying;

	/// <summary>
	/// Replaces every {CHAR} token in loaded dialogue text.
	/// </summary>
	public string characterName = "Char";
	/// <summary>
	/// Scale given to a spawned player prefab, which takes the place of the portrait sprite for the
	/// two player sprite names.
	/// </summary>
	public Vector2 customizedCharacterScale = new Vector2(0.5f, 0.5f);
	public List<DialogueLine> lines;
	protected DialogueType curType;
	public int currentLine = 0;
	public GameObject	leftTweenTarget, rightTweenTarget; 
	public UISprite 	leftSprite, rightSprite;
	protected string lastSpriteName;
	/// <summary>
	/// lastTweens holds the tweens that brought in the portrait now shown; the next step plays them
	/// in reverse, and null means no portrait needs to leave.
	/// </summary>
	protected UITweener[] lastTweens, curTweens;
	protected UISprite curSprite;
	protected Transform curSpriteTransform;
	protected Transform customizedCharacterTransform;
	public GameObject nextButton;
	public UIAtlas atlasRef;
	public UILabel dialogueLabel;
	public UIAtlas storyAtlas;
	
	public GameObject doneTarget;
	/// <summary>
	/// Method name sent to doneTarget through SendMessage, with the finished DialogueType as
	/// argument.
	/// </summary>
	public string doneMessage = "DialogueOver";
	
	public GameObject storyElements;
	public GameObject recapPanel;
	
	public Animation fadeAnim, storyAnimation;
	
	void Start()
	{
		ActiveAnimation.Play(storyAnimation, "StoryAnimateIn", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DoNotDisable);
	}
	
	public void Hide()
	{
		NGUITools.SetActive(storyElements, false);
	}
	
	public void LoadAtlas(string character)
	{
		// With character "Pig" the path is "StoryAtlases/StoryAtlas-Pig"; both portrait sprites
		// then share the loaded atlas.
		GameObject atlasPrefab = Resources.Load("StoryAtlases/StoryAtlas-" + character, typeof(GameObject)) as GameObject;
		if(atlasPrefab == null)
			Debug.LogError("Atlas prefab could not be loaded!");
		leftSprite.atlas = atlasPrefab.GetComponent<UIAtlas>();
		rightSprite.atlas = atlasPrefab.GetComponent<UIAtlas>();
	}

	public IEnumerator RunDialogue(DialogueType dialogueType, string character)
	{
		// Resetting the line index and the stepping flag lets a new run start at the first row
		// even after an interrupted step.
		currentLine = 0;
		curType = dialogueType;
		stepping = false;
		
		lines = new List<DialogueLine>();
		
		NGUITools.SetActive(storyElements, true);
		NGUITools.SetActive(recapPanel, false);
		// Removes a leftover spawned player and moves both tween targets back to their start
		// before the fade-in.
		ReturnCharactersToStartingPositions();
		
		GameHUDAnimation.Play(fadeAnim, "FadeIn", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);
		
		// The enum name is the folder, e.g. PreFightDialogue with "Pig" loads
		// "Dialogue/PreFightDialogue/FightStage-Pig".
		TextAsset tdata = Resources.Load("Dialogue/"+dialogueType+"/FightStage-"+character, typeof(TextAsset)) as TextAsset;
		string[] textLines = tdata.text.Split("\n"[0]);
		
		for(int i = 0; i < textLines.Length; ++i)
		{
			// Each non-blank row is "sprite;side;text", e.g. "Coach;1;Go {CHAR}!" gives sprite
			// Coach on the right with {CHAR} replaced by characterName; text after a further
			// semicolon is dropped.
			if(textLines[i] == System.String.Empty)
				continue;
			DialogueLine line = new DialogueLine();
			string[] lineParts = textLines[i].Split(";"[0]);
			line.spriteName = lineParts[0];
			line.leftOrRight = int.Parse(lineParts[1]);
			line.text = lineParts[2].Replace("{CHAR}", characterName);
			lines.Add(line);
		}
		
		// Shows the first row at once; every later row needs another NextStep call.
		StartCoroutine(NextStep());
		
		
		// RunDialogue ends after one frame and does not wait for the dialogue to finish.
		yield return null;
	}

	public void Skip()
	{
		if(Debug.isDebugBuild)
		{
			Debug.Log("Skip dialogue");
		}
		UICamera.selectedObject = nextButton;
		StartCoroutine(HideDialogue());
	}
	
	IEnumerator HideDialogue()
	{
		// Removing the typewriter stops any half-typed text before the fade-out.
		Destroy(dialogueLabel.gameObject.GetComponent<TypewriterEffect>());
		
		GameHUDAnimation.Play(fadeAnim, "FadeIn", AnimationOrTween.Direction.Reverse, 
			AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
		// FadeIn is played in reverse, so waiting its full clip length means the screen has faded
		// before the reset and the done message.
		yield return new WaitForSeconds(fadeAnim["FadeIn"].length);
		ReturnCharactersToStartingPositions();
		doneTarget.SendMessage(doneMessage, curType, SendMessageOptions.DontRequireReceiver);
	}

	void ReturnCharactersToStartingPositions()
	{
		// Clearing lastTweens keeps the next NextStep from reversing tweens of a portrait that is
		// no longer shown.
		lastTweens = null;
		if(customizedCharacterTransform != null)
		{
			Destroy(customizedCharacterTransform.gameObject);
			customizedCharacterTransform = null;
		}

		// Tweens are disabled before positions are set, so a running tween cannot move the
		// portrait again.
		foreach(UITweener tween in leftTweenTarget.GetComponentsInChildren<UITweener>())
			tween.enabled = false;
		foreach(UITweener tween in rightTweenTarget.GetComponentsInChildren<UITweener>())
			tween.enabled = false;
		
		// Each portrait goes to the x of its TweenPosition start, with y and z at zero.
		leftTweenTarget.transform.localPosition = new Vector3(leftTweenTarget.GetComponent<TweenPosition>().from.x, 0, 0);
		rightTweenTarget.transform.localPosition = new Vector3(rightTweenTarget.GetComponent<TweenPosition>().from.x, 0, 0);
	}

	/// <summary>
	/// True while a step is running; NextStep calls made meanwhile return at once.
	/// </summary>
	bool stepping = false;
	public IEnumerator NextStep()
	{
		if (Debug.isDebugBuild)
			Debug.Log(Time.frameCount + " NextStep", this);
		if (stepping)
			yield break;

		// While text is still typing, a call only completes the text, so the next row needs a
		// further call.
		if (dialogueLabel.gameObject.GetComponent<TypewriterEffect>() && dialogueLabel.gameObject.GetComponent<TypewriterEffect>().typing)
		{
			dialogueLabel.gameObject.GetComponent<TypewriterEffect>().Skip();
			yield break;
		}
			
		dialogueLabel.text = string.Empty;
		Debug.Log("Stepping through dialogue at line " + currentLine);
		stepping = true;
		
		if(lastTweens != null)
		{
			foreach(UITweener tween in lastTweens)
			{
				if(tween != null)
					tween.Play(false);
			}
			// Waits for the first tween's duration only before clearing the old portrait.
			yield return new WaitForSeconds(lastTweens[0].duration);
			if(customizedCharacterTransform != null)
			{
				Destroy(customizedCharacterTransform.gameObject);
				customizedCharacterTransform = null;
			}
		}
		
		// With 3 rows, calls one to three show rows 0 to 2 and the fourth call hides the dialogue.
		if(currentLine > lines.Count - 1)
		{
			lastTweens = null;
			StartCoroutine(HideDialogue());
			yield break;
		}

		DialogueLine curLine = lines[currentLine];
		if(curLine.leftOrRight == 0)
		{
			curTweens = leftTweenTarget.GetComponentsInChildren<UITweener>();
			curSprite = leftSprite;
			// The sprite's parent receives any spawned player prefab.
			curSpriteTransform = curSprite.transform.parent;
		}
		else
		{
			curTweens = rightTweenTarget.GetComponentsInChildren<UITweener>();
			curSprite = rightSprite;
			curSpriteTransform = curSprite.transform.parent;
		}
		GameObject go = curSprite.gameObject;
		dialogueLabel.text = curLine.text;
		// The label stays hidden until a frame after the TypewriterEffect is added, at the end of
		// this step.
		dialogueLabel.enabled = false;
		dialogueLabel.gameObject.AddComponent<TypewriterEffect>();
		
		if(!go.active)
			NGUITools.SetActive(go, true);
		
		// The two player sprite names spawn a prefab and hide the atlas sprite; that object is
		// destroyed at the next step or reset.
		if(curLine.spriteName == "Player_Ready")
		{
			GameObject playerGO = NGUITools.AddChild(curSpriteTransform.gameObject, playerReadyPrefab);
			playerGO.GetComponent<CharacterOutfitter>().masked = true;
			playerGO.name = "Player_Customized";
			playerGO.transform.localScale = customizedCharacterScale;
			curSprite.enabled = false;
			customizedCharacterTransform = playerGO.transform;
			
		}
		else if(curLine.spriteName == "Player_Defeated")
		{
			GameObject playerGO = NGUITools.AddChild(curSpriteTransform.gameObject, playerDefeatedPrefab);
			playerGO.GetComponent<CharacterOutfitter>().masked = true;
			playerGO.name = "Player_Customized";
			playerGO.transform.localScale = customizedCharacterScale;
			curSprite.enabled = false;
			customizedCharacterTransform = playerGO.transform;
		}
		else
		{
			curSprite.enabled = true;
			curSprite.spriteName = curLine.spriteName;
			// Resizes the sprite to its atlas size, since portraits differ in size.
			curSprite.MakePixelPerfect();
		}
		
		//activate new tweens AFTER old ones are deactivated
		foreach(UITweener tween in curTweens)
			tween.Play(true);
		lastTweens = curTweens;
		
		
		lastSpriteName = curLine.spriteName;
		// Advancing only after the portrait is set means the next call shows the following row.
		currentLine++;
		stepping = false;
		yield return null;
		dialogueLabel.enabled = true;
	}
}
