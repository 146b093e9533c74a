/*
 * Runs the between-fights screen. Start reloads the active profile and titles the career stats by
 * playthrough count. While opponents remain, it shows the next opponent with the match or rematch
 * purse; once all are beaten, it shows the game-over panel and restart options. Next come sidebar
 * stats, money and button layout. NextFight loads the fight after a one-second fade, or opens the
 * NG+ or normal-restart confirm panel; each Yes coroutine rewrites the profile before reading the
 * new match index. Rank and league come from currentMatch in groups of three: the third match of
 * each group is the title bout.
 */
using UnityEngine;
public class SceneSelect : MonoBehaviour
{
	public virtual void Start()
	{
		Screen.showCursor = true;
		Screen.lockCursor = false;
		BeastBoxingInfo.Instance.LoadCharacterData();
		PlayerProfile.LoadProfile( GameSession.activeProfileIndex );
		Debug.Log( "Loaded character data" );
		// With 0 playthroughs, the title is "Career Stats". With 1, it is "NG+ Career Stats". With
		// 2, it becomes "NG(2+) Career Stats".
		if( PlayerProfile.playthroughs == 0 )
		{
			statsTitle.text = "Career Stats";
		}
		else
		{
			if( PlayerProfile.playthroughs == 1 )
			{
				statsTitle.text = "NG+ Career Stats";
			}
			else
			{
				statsTitle.text = "NG(" + PlayerProfile.playthroughs + "+) Career Stats";
			}
			// This offers the next playthrough number, so after 2 playthroughs it reads "Begin
			// NG(3+)?".
			ngPlusConfirmPlaythroughLabel.text = "Begin NG(" + ( PlayerProfile.playthroughs + 1 ) + "+)?";
		}
		PlayerProfile.LoadProfile( GameSession.activeProfileIndex );
		// currentMatch indexes the per-match tables, so only values below NUM_OPPONENTS are used
		// here.
		if( PlayerProfile.currentMatch < GLO.NUM_OPPONENTS )
		{
			string opponentName = BeastBoxingInfo.Instance.matchCharacters[ PlayerProfile.currentMatch ];
			GameSession.nextOpponentName = opponentName;
			nextFightLabel.text = "Fight!";
			nextOpponentSprite.spriteName = opponentName;
			// Matches below highestMatch have been beaten before, so the purse uses the rematch
			// table. It also depends on the interest stored for that match.
			if( PlayerProfile.currentMatch < PlayerProfile.highestMatch )
			{
				matchPurseLabel.text = "Rematch Purse: [905a13]" + RematchPurseData.instance.GetValue( PlayerProfile.currentMatch, PlayerProfile.playthroughs, PlayerProfile.GetActiveProfileMatchInterest( PlayerProfile.currentMatch ) ) + " COINS";
			}
			else
			{
				matchPurseLabel.text = "Match Purse: [905a13]" + MatchPurseData.instance.GetValue( PlayerProfile.currentMatch, PlayerProfile.playthroughs ) + " COINS";
			}
			nextOpponentLabel.text = BeastBoxingInfo.Instance.characterNames[ opponentName ].ToUpper();
		}
		else
		{
			// All opponents are beaten, so the opponent panel is swapped for the game-over panel
			// and career summary.
			NGUITools.SetActive(nextOpponentPanel,false);
			NGUITools.SetActive(gameOverPanel,true);
			NGUITools.SetActive(matchPurseLabel.gameObject,false);
			LoadGameOverStats();
			nextOpponentTitle.text = "A WINNER IS YOU!";
			// The difficulty picks which restart is offered. NextFight later opens the matching
			// confirm panel from the same test.
			if( PlayerProfile.difficulty == Difficulty.NewGamePlus)
			{
				nextFightLabel.text = "Begin\nNewGame Plus!";
				nextFightLabel.transform.parent.GetComponent<UIButtonTooltip>().text = "Restart story mode with stronger and faster monsters to box.\nKeep all your gear and upgrades."; 
				nextFightLabel.transform.localScale = Vector3.one * 38;
			}
			else
			{
				nextFightLabel.text = "Restart in\nNormal Difficulty!";
				nextFightLabel.transform.parent.GetComponent<UIButtonTooltip>().text = "Restart story mode with stronger and faster monsters to box.\nKeep all your gear and upgrades."; 
				nextFightLabel.transform.localScale = Vector3.one * 35;
			}
		}

		PlayerProfile.LoadProfile( GameSession.activeProfileIndex );
		LoadStats();
		// "N0" adds group separators with no decimals, so 12345 shows as "$12,345" in an en-US
		// culture.
		money.text = "$" + PlayerProfile.money.ToString( "N0" );
		PrepareMenu();

		// The popup is only switched on here. Closing it is left to the popup itself.
		if( GameSession.showNewTutorialPopup )
		{
			NGUITools.SetActive( newTutorialPopup, true );
		}
	}

	/// <summary>
	/// Sets which buttons are shown and how keyboard or controller navigation links them. Start
	/// calls it, and so does LoadStats.
	/// </summary>
	public virtual void PrepareMenu()
	{
		// On the very first fight of the first playthrough, there is nothing to prepare or
		// rematch. Pressing down from Fight therefore goes straight to the tutorial button.
		if( ( PlayerProfile.currentMatch == 0 ) && ( PlayerProfile.playthroughs == 0 ) )
		{
			NGUITools.SetActive( prepareButton, false );
			NGUITools.SetActive( rematchButton, false );
			nextFightButton.GetComponent<UIButtonKeys>().selectOnDown = tutorialButton.GetComponent<UIButtonKeys>();
			tutorialButton.GetComponent<UIButtonKeys>().selectOnUp = nextFightButton.GetComponent<UIButtonKeys>();
		}

		// The title-bout panel shows only when a next fight exists and it is the league's rank-1
		// match.
		if( (PlayerProfile.currentMatch < GLO.NUM_OPPONENTS ) && GetRanking() == 1 )
			NGUITools.SetActive( titleBoutPanel, true );
		else
			NGUITools.SetActive( titleBoutPanel, false );

	}

	/// <summary>
	/// Returns the opponent's rank within the current league of three matches.
	/// </summary>
	public virtual int GetRanking()
	{
		// currentMatch 0, 1 and 2 give ranks 3, 2 and 1, and 5 gives 1 again. When every opponent
		// is beaten, the result is fixed at 1.
		if( PlayerProfile.currentMatch != GLO.NUM_OPPONENTS )
			return 3 - ( PlayerProfile.currentMatch % 3 );
		else
			return 1;
	}

	public virtual string GetLeagueName( int match )
	{
		// Matches 0 to 2 are Bush League, 3 to 5 Pro League and 6 to 8 Monstralla. Any higher
		// index is Ultra League.
		if( match < 3 )
			return "Bush League";
		else if( match < 6 )
			return "Pro League";
		else if( match < 9 )
			return "Monstralla";
		else
			return "Ultra League";
	}

	public virtual System.Collections.IEnumerator NextFight()
	{
		// Every fight started from here is typed as a title bout.
		var gameType = GameType.TITLE_BOUT;
		if( PlayerProfile.currentMatch < GLO.NUM_OPPONENTS )
		{
			GameSession.fightType = gameType;
			GameSession.nextStageName = BeastBoxingInfo.Instance.levelNames[ PlayerProfile.currentMatch ];
			GameSession.nextOpponentName = BeastBoxingInfo.Instance.matchCharacters[ PlayerProfile.currentMatch ];
			
			// Enabling the overlay starts the fade, and the one-second wait lets it play before
			// the scene changes.
			NGUITools.SetActive( fadeOutOverlay, true );
			
			yield return new WaitForSeconds( 1.0f );
			
			Application.LoadLevel( GLO.loaderLevel );
		}
		else
		{
			if( PlayerProfile.difficulty == Difficulty.NewGamePlus)
			{
				NGUITools.SetActive( confirmPanel, true );
				// Clearing the UI selection stops the button behind the panel from staying
				// selected.
				UICamera.selectedObject = null;
			}
			else
			{
				NGUITools.SetActive( normalRestartPanel, true );
				UICamera.selectedObject = null;
			}
		}
	}

	public virtual void LoadGameOverStats()
	{
		PlayerProfile.LoadProfile( GameSession.activeProfileIndex );
		stats.LoadStats( GameSession.activeProfileIndex );
		string pStats = string.Empty;
		pStats = pStats + "[606060]W/L:[FFFFFF] " + stats.GetCareerStat( Stats.RECORD_WINS_KO ) + "/" + stats.GetCareerStat( Stats.RECORD_LOSSES_KO ) + "\n";
		float hit = stats.GetCareerStat( Stats.JABS_HIT );
		float thrown = stats.GetCareerStat( Stats.JABS_THROWN );
		// Each percentage defaults to 0 when none were thrown, which avoids dividing by zero.
		// Thirty hits from forty throws show as "75%".
		float percent = 0.0f;
		if( thrown != 0.0f )
			percent = hit / thrown;
		pStats = pStats + "[606060]Jabs:[FFFFFF] " + F( ( int )hit ) + " hit / " + F( ( int )thrown ) + " thrown, " + string.Format("{0:0}%", 100 * percent ) + "\n";
		hit = stats.GetCareerStat( Stats.HOOKS_HIT );
		thrown = stats.GetCareerStat( Stats.HOOKS_THROWN );
		percent = 0.0f;
		if( thrown != 0.0f )
			percent = hit / thrown;
		pStats = pStats + "[606060]Hooks:[FFFFFF] " + F( ( int )hit ) + " hit / " + F( ( int )thrown ) + " thrown, " + string.Format("{0:0}%", 100 * percent ) + "\n";
		hit = stats.GetCareerStat( Stats.UPPERCUTS_HIT );
		thrown = stats.GetCareerStat( Stats.UPPERCUTS_THROWN );
		percent = 0.0f;
		if( thrown != 0.0f )
			percent = hit / thrown;
		pStats = pStats + "[606060]Uppercuts:[FFFFFF] " + F( ( int )hit ) + " hit / " + F( ( int )thrown ) + " thrown, " + string.Format("{0:0}%", 100 * percent ) + "\n";
		// The "0.00%" format multiplies by 100, so an accuracy of 0.6234 reads "62.34%".
		pStats = pStats + "[606060]Overall Accuracy:[FFFFFF] " + string.Format("{0:0.00%}", stats.GetComputedStat(  Stats.CAREER_ACCURACY ) ) + "\n\n";
		playerStats.text = pStats;
	}
	
	public virtual void NGPlusNo()
	{
		NGUITools.SetActive( confirmPanel, false );
	}

	public virtual System.Collections.IEnumerator NGPlusYes()
	{
		Debug.Log( "Starting NGPlus!" );
		// The profile must advance before the lookups below, because they read the new
		// currentMatch.
		PlayerProfile.AdvanceActiveProfileToNewGamePlus();
		GameSession.fightType = GameType.TITLE_BOUT;
		GameSession.currentTutorialIndex = 0;
		GameSession.nextStageName = BeastBoxingInfo.Instance.levelNames[ PlayerProfile.currentMatch ];
		GameSession.nextOpponentName = BeastBoxingInfo.Instance.matchCharacters[ PlayerProfile.currentMatch ];
		NGUITools.SetActive( fadeOutOverlay, true );
		yield return new WaitForSeconds( 1.0f );
		Application.LoadLevel( GLO.introLevel );
	}

	public virtual void NormalRestartNo()
	{
		NGUITools.SetActive( normalRestartPanel, false );
	}

	public virtual System.Collections.IEnumerator NormalRestartYes()
	{
		Debug.Log( "Restarting in Hard mode" );
		// As with NG+, the profile is reset before currentMatch is used to choose the stage and
		// opponent.
		PlayerProfile.RestartInNormalDifficulty();
		GameSession.fightType = GameType.TITLE_BOUT;
		GameSession.currentTutorialIndex = 0;
		GameSession.nextStageName = BeastBoxingInfo.Instance.levelNames[ PlayerProfile.currentMatch ];
		GameSession.nextOpponentName = BeastBoxingInfo.Instance.matchCharacters[ PlayerProfile.currentMatch ];
		NGUITools.SetActive( fadeOutOverlay, true );
		yield return new WaitForSeconds( 1.0f );
		Application.LoadLevel( GLO.introLevel );
	}

	/// <summary>
	/// Produces one grey-label, white-value line with both parts in en-US title case. For example,
	/// "reach" and "long arms" give "[606060]Reach: [ffffff]Long Arms\n". Words already in full
	/// capitals, such as "RANK", stay as they are.
	/// </summary>
	public virtual string FormatStat( string stat, string value, string suffix )
	{
		var culture = new System.Globalization.CultureInfo("en-US", false);
		var textInfo = culture.TextInfo;
		return ( "[606060]" + textInfo.ToTitleCase( stat ) + ": [ffffff]" + textInfo.ToTitleCase( value ) + "\n" );
	}

	/// <summary>
	/// Fills the sidebar with the opponent's rank, the opponent's stat file and the player's rank,
	/// and reapplies the button layout.
	/// </summary>
	public virtual void LoadStats()
	{
		//This is for the sidebar stats
		if( GetRanking() == 1 )
			opponentRankLabel.text = FormatStat( "RANK", GetLeagueName( PlayerProfile.currentMatch ) + " Champion", string.Empty );
		else
			opponentRankLabel.text = FormatStat( "RANK", "#" + GetRanking() + " in " + GetLeagueName( PlayerProfile.currentMatch ), string.Empty );
		PrepareMenu();
		
		string tempString = string.Empty;
		// Once every opponent is beaten, the opponent stat text is left unchanged.
		if( PlayerProfile.currentMatch < BeastBoxingInfo.Instance.matchCharacters.Length )
		{
			// Each opponent's stats come from a TextAsset under Resources/Stats named after the
			// character. Lines are split only on '\n', so the marker lines must equal "[Slogan]"
			// and "[Tip]" exactly.
			TextAsset stats = Resources.Load( "Stats/" + BeastBoxingInfo.Instance.matchCharacters[ PlayerProfile.currentMatch ],typeof(TextAsset)) as TextAsset;
			var lines = stats.text.Split("\n"[0]); //split lines in file.
			string[] statline;
			var i = 0; 

			for( i = 0; i < lines.Length; ++i )
			{
				if( lines[i] == "[Slogan]" )
				{
					break;
				}
				// Every line before "[Slogan]" must hold at least two colons, because the first
				// three parts are read.
				statline = lines[i].Split(":"[0]); //divide line into seperate chunks with colon as divider
				tempString += FormatStat( statline[0], statline[1], statline[2] );
			}
			// This skips the "[Slogan]" line itself. The lines up to "[Tip]" are then copied as
			// they are.
			i++;
			tempString += "\n";
			for(;i < lines.Length; ++i )
			{
				if( lines[i] == "[Tip]" )
				{
				 break;
				}
				tempString += lines[i] + "\n";
			}
			enemyStats.text = tempString;
		}
		// The player is shown one place below the opponent, so an opponent ranked #2 puts the
		// player at #3.
		playerRankLabel.text = "[606060]RANK:[FFFFFF] #" + ( GetRanking() + 1 ) + " in " + GetLeagueName( PlayerProfile.currentMatch ) + "\n\n";
	}

	/// <summary>
	/// Formats an integer with no group separators, so 1234 gives "1234".
	/// </summary>
	public virtual string F( int number )
	{
		return string.Format( "{0:D}", number );
	}
	/// <summary>
	/// Rematch, Gear and MainMenu each load a single scene with no save or fade first.
	/// </summary>
	public virtual void Rematch()
	{
		Application.LoadLevel( GLO.rematchesLevel );
	}
	public virtual void Gear()
	{
		Application.LoadLevel( GLO.characterLevel );
	}
	public virtual void MainMenu()
	{
		Application.LoadLevel( GLO.mainMenuLevel );
	}

	/// <summary>
	/// Spins the stars background continuously at starsRotationSpeed scaled by frame time.
	/// </summary>
	public virtual void Update()
	{
		stars.RotateAroundLocal( Vector3.forward, Time.deltaTime * starsRotationSpeed );
	}
	public GameObject nextFightButton;
	public Transform stars;
	public float starsRotationSpeed = 8.0f;
	public UILabel playerStats;
	public Stats stats;
	public UILabel statsTitle;
	public UILabel statsLabel;
	public UILabel nextFightLabel;
	public GameObject nextOpponentPanel;
	public GameObject gameOverPanel;
	public GameObject opponentStatsButton;
	public UILabel nextOpponentTitle;
	public UILabel nextOpponentLabel;
	public UILabel playerRankLabel;
	public UILabel opponentRankLabel;
	public UISprite nextOpponentSprite;
	public GameObject mainMenuButton;
	public GameObject prepareButton;
	public GameObject rematchButton;
	public GameObject tutorialButton;
	public UILabel money;
	public UILabel enemyStats;
	public UILabel ngPlusConfirmPlaythroughLabel;
	public GameObject normalRestartPanel;
	public UILabel matchPurseLabel;
	public GameObject buttons;
	public GameObject confirmPanel;
	public GameObject fadeOutOverlay;
	public GameObject newTutorialPopup;
	public GameObject titleBoutPanel;
}
