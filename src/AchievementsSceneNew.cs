/*
 * Builds a grid of achievement buttons, one per entry in the manager's parallel arrays of icon
 * names, ids, titles and descriptions, and shows the details of whichever button is pressed. Start
 * creates the buttons and shows each icon, or a question mark while its achievement is locked. It
 * then wires each button's message back to ButtonPressed on this object, sorts the grid and
 * preselects the first button. ButtonPressed recovers the array index from the button's name, so
 * the naming scheme in Start and the parsing there must agree.
 */
using UnityEngine;

public class AchievementsSceneNew : MonoBehaviour 
{
	public AchievementManager achievementManager;
	public GameObject achievementButtonPrefab;
	
	public UISprite featureSprite;
	public UILabel featureName;
	public UILabel featureDescription;
	
	public Transform buttonParent;
	
	public UIGrid grid;
	
	public UIButtonKeys backButton;
	
	// Use this for initialization
	void Start () 
	{
		GameObject firstOne = null;
		// Add achievement buttons
		for(int i=0; i<achievementManager.achievementIconNames.Length; i++)
		{
			GameObject go = Instantiate(achievementButtonPrefab) as GameObject;
			go.transform.parent = buttonParent;
			
			string iconName = achievementManager.achievementIconNames[i];
			
			if(achievementManager.IsAchievementUnlocked(
				achievementManager.achievementIds[i]
			))
			{
				go.GetComponentInChildren<UISprite>().spriteName = iconName;
			}
			else
			{
				go.GetComponentInChildren<UISprite>().spriteName = "Questionmark";
			}
			go.GetComponentInChildren<UIButtonMessage>().target = gameObject;
			go.GetComponentInChildren<UIButtonMessage>().functionName = "ButtonPressed";
			
			// Name must be alpha sortable
			go.name = i.ToString("D3")+"_"+iconName;
			if(i==0)
			{
				firstOne = go;
			}
		}
		// Sorting by name follows the zero-padded index prefix, so buttons keep array order, e.g.
		// 010 sorts after 009 rather than after 001.
		grid.sorted = true;
		grid.Reposition();
		grid.GetComponent<UIGridElementKeySetter>().ReassignUIButtonKeysWithinGrid();
		// Shows the first achievement's details on open. This needs at least one achievement,
		// since firstOne stays null otherwise.
		ButtonPressed(firstOne);
		
		UIButtonKeys uibk = firstOne.GetComponent<UIButtonKeys>();
		uibk.startsSelected = true;
		
		// Pressing up or left from the back button returns focus to the first achievement button.
		backButton.selectOnUp = uibk;
		backButton.selectOnLeft = uibk;
	}
	
	void ButtonPressed(GameObject go)
	{
		// Only the text between the first and second underscore is compared, e.g. 007_Gold gives
		// Gold. A name that matches no entry leaves intId at 0, so the first achievement's title
		// and description are shown.
		string[] splitArray = go.name.Split(new char[]{'_'});
		string iconName = splitArray[1];
		int intId = 0;
		for(int i=0; i<achievementManager.achievementIconNames.Length;i++)
		{
			if(achievementManager.achievementIconNames[i] == iconName)
			{
				if(achievementManager.IsAchievementUnlocked(
					achievementManager.achievementIds[i]
				))
				{
					featureSprite.spriteName = iconName;
				}
				else
				{
					featureSprite.spriteName = "Questionmark";
				}
				intId = i;
				break;
			}
		}
		featureName.text = achievementManager.achievementTitles[intId];
		featureDescription.text = achievementManager.achievementDescriptions[intId];
	}
	
	void BackPressed()
	{
		Application.LoadLevel(GLO.mainMenuLevel);
	}
}
