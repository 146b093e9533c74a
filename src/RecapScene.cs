/*
 * Runs the post-fight recap screen. OpenRecap works out the purse: the full value on a win, a
 * third on a loss, and outside story fights it is scaled by the outfit's coin modifier. It credits
 * the purse to the profile at once, fills the rank, stats and character widgets, then after one
 * second starts TallyCoins to count the shown figure upward. Update sends any key press to
 * Advance: the first press jumps the count to its end, and the next starts EndRecap. EndRecap
 * plays the intro animations in reverse, fades the music and loads the next level based on fight
 * type, match number and result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class RecapScene : MonoBehaviour {
    public UILabel title;
    public UILabel rankChangeLabel;
    public UILabel coinsEarned;
    public UILabel fightStats;
    public UILabel loading;
    public UISprite characterSprite;
    public GameObject storyPanel;
    public GameObject recapPanel;
    public Stats stats;
    public UILabel tipText;
    public Animation fadeAnim;
    public Animation recapAnim;
    public GameState gameState;
    public AudioClip chingSound;
    public int totalEarned = 0;
    string type;
    int earnedAmount;
    int totalAmount;
    bool open = false;
    bool tallyComplete = false;

    public CharacterOutfitter outfitter;
    public string matchType;
    /// <summary>
    /// Yields 1 to 3 from PlayerProfile.currentMatch, not gameState.currentMatch; for example match
    /// 4 gives 3-(4%3) = 2.
    /// </summary>
    public int GetRanking() { return 3-(PlayerProfile.currentMatch%3); }
    /// <summary>
    /// Matches 0-2 map to Bush League, 3-5 to Pro League, 6-8 to Monstralla and 9 or higher to
    /// Ultra League.
    /// </summary>
    public string GetLeagueName(int match){
        if (match >= 3){
            if (match >= 6){
                return match >= 9 ? "Ultra League" : "Monstralla";
            }
            else
                return "Pro League";
        }
        return "Bush League";
    }

	/// <summary>
	/// Any type other than "Win" takes the loss branch; character is used as the sprite name.
	/// </summary>
	public IEnumerator OpenRecap(string type, string character) {

        NGUITools.SetActive(recapPanel, true);
        open = true;
        matchType = type;
        Dictionary<OutfitItem.Modifier, float> modifiers = outfitter.GetTotalModifiers();
        GameHUDAnimation.Play(fadeAnim, "FadeIn", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DisableAfterForward);

        int newRank = GetRanking();
        if (type == "Win") {
            ActiveAnimation.Play(recapAnim, "RecapWinAnimateIn", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNothing);
            this.type = "Win";

            // Rematches read a separate purse table that also takes the profile's interest in this
            // match; every other fight type uses MatchPurseData.
            earnedAmount = gameState.fightType == GameType.Rematch ? RematchPurseData.instance.GetValue(gameState.currentMatch, PlayerProfile.playthroughs, PlayerProfile.GetActiveProfileMatchInterest(gameState.currentMatch)) : MatchPurseData.instance.GetValue(gameState.currentMatch, PlayerProfile.playthroughs);
            if (gameState.fightType == GameType.Regular) {
                // These are the third match of each three-match league, where a win takes the
                // league belt.
                if (gameState.currentMatch == 2 || gameState.currentMatch == 5 || gameState.currentMatch == 8 || gameState.currentMatch == 11) {
                    rankChangeLabel.text = "YOU WON THE " + GetLeagueName (gameState.currentMatch).ToUpper () + " BELT!";
                    AnalyticsWrapper.instance.RecordAccumulatedGameTimeAtEvent ("GameTimeToEvent", "BeltWin-"+ gameState.currentMatch);
                } else {
                    rankChangeLabel.text = "YOU RANKED UP TO #" + (newRank+1) + " in " + GetLeagueName (gameState.currentMatch) + "!";
                    AnalyticsWrapper.instance.RecordAccumulatedGameTimeAtEvent ("GameTimeToEvent", "RegularWin-"+ gameState.currentMatch);
                }
            } else
                rankChangeLabel.enabled = false;
            title.text = "YOU WIN!";
        }  else {
            ActiveAnimation.Play(recapAnim, "RecapWinAnimateIn", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNothing);
            this.type = "Loss";
            earnedAmount = gameState.fightType == GameType.Rematch ? RematchPurseData.instance.GetValue(gameState.currentMatch, PlayerProfile.playthroughs, PlayerProfile.GetActiveProfileMatchInterest(gameState.currentMatch)) : MatchPurseData.instance.GetValue(gameState.currentMatch, PlayerProfile.playthroughs);
            // For a 100-coin purse this gives FloorToInt(33.3) = 33.
            earnedAmount = Mathf.FloorToInt(earnedAmount*0.333f); //consolation prize: 1/3rd  of the usual take     
            if (gameState.fightType == GameType.Regular){
                if (gameState.currentMatch == 2 || gameState.currentMatch == 5 || gameState.currentMatch == 8 || gameState.currentMatch == 11) {
                    rankChangeLabel.text = "YOU RANKED DOWN TO #" + newRank + " in " + GetLeagueName (gameState.currentMatch);
                } else {
                    rankChangeLabel.text = "YOU'RE STILL #" + (newRank+1) + "! TRY AGAIN!";
                }
            } else
                rankChangeLabel.enabled = false;
            title.text = "YOU LOST!";
        }

        
        // Applied after the loss cut, so with a 0.25 modifier those 33 coins become
        // RoundToInt(41.25) = 41.
        if (gameState.fightType != GameType.Story && modifiers.ContainsKey(OutfitItem.Modifier.CoinCollection))
			earnedAmount = Mathf.RoundToInt(earnedAmount * (1f + modifiers[OutfitItem.Modifier.CoinCollection]));

        characterSprite.spriteName = character;
        characterSprite.alpha = 1;
        characterSprite.MakePixelPerfect();

        NGUITools.SetActive(storyPanel, false);

        // The money is credited here, before the tally runs, so skipping or interrupting the count
        // changes only the label.
        PlayerProfile.AddActiveProfileMoney(earnedAmount);
       

		stats.LoadStats(PlayerProfile.profileIndex);

		string statsText = string.Empty;
		statsText += "Jabs: " + F(stats.GetPlayerStat(Stats.JABS_HIT)) + "/" + F(stats.GetPlayerStat(Stats.JABS_THROWN)) + "\n";
		statsText += "Hooks: " + F(stats.GetPlayerStat(Stats.HOOKS_HIT)) + "/" + F(stats.GetPlayerStat(Stats.HOOKS_THROWN)) + "\n";
		statsText += "Uppercuts: " + F(stats.GetPlayerStat(Stats.UPPERCUTS_HIT)) + "/" + F(stats.GetPlayerStat(Stats.UPPERCUTS_THROWN)) + "\n";
		// A value of 0.5 is shown as "50.00%".
		statsText += "Accuracy: " + string.Format("{0:0.00%}", stats.GetComputedStat(Stats.MATCH_ACCURACY)) + "\n\n";
		fightStats.text = statsText;

        // The tally counts up from here, so a fresh count starts at zero each time the recap
        // opens.
        totalAmount = 0;
        UpdateLabels();

        yield return new WaitForSeconds(1);
        // Started by name so that Advance can stop it with StopCoroutine("TallyCoins").
        StartCoroutine("TallyCoins");
	}

	public string F(int number) {
		return string.Format("{0:D}", number);
	}

	/// <summary>
	/// Reads the type field set in OpenRecap; the bracketed hex codes are NGUI colour tags.
	/// </summary>
	public void UpdateLabels() {
		if (type == "Win")
			coinsEarned.text = "[ffd712]Coins Earned:\n[ffffff]" + totalAmount;
        else
            coinsEarned.text = "[ffd712]Consolation Prize:\n[ffffff]" + totalAmount;
	}

	public IEnumerator TallyCoins() {
		float moneyChangeDelay = 0.05f;
		int moneyVelocity = 1;
        float targetDuration = 3.0f;

        // Step size aims to finish the count in about three seconds of ticks, ignoring sound and
        // frame time. For 600 coins that is 10 per tick; below 120 coins it steps by 1.
        moneyVelocity = Mathf.Max(1, (int)(earnedAmount * moneyChangeDelay / targetDuration));

		// The clamp stops the last step from overshooting; with an earnedAmount of 0 the loop
		// never runs and the tally is marked complete at once.
		while (totalAmount < earnedAmount) {
			totalAmount = Mathf.Clamp(totalAmount + moneyVelocity, 0, earnedAmount);
			NGUITools.PlaySound(chingSound);
			UpdateLabels();
			yield return new WaitForSeconds(moneyChangeDelay);
		}
        tallyComplete = true;
	}

	void Update() {
		// The open flag ignores keys until OpenRecap has run and after EndRecap has begun.
		if (open && Input.anyKeyDown)
			Advance();
	}

	public void Advance() {
        // If the count is still running, a key press shows the final figure instead of leaving the
        // screen.
        if(!tallyComplete){
            StopCoroutine("TallyCoins");
            totalAmount = earnedAmount;
            UpdateLabels();
            NGUITools.PlaySound(chingSound);
            tallyComplete = true;
        }
        else{
            // The flag is cleared first so that further key presses cannot start EndRecap a second
            // time.
            open = false;
            StartCoroutine(EndRecap());
        }
	}

	public IEnumerator EndRecap() {
        Debug.Log("Ending Recap");
		ActiveAnimation.Play(recapAnim, "RecapWinAnimateIn", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNothing); 
		loading.enabled = true;
		GameHUDAnimation.Play(fadeAnim, "FadeIn", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNothing); 
		// The music fade and the wait both use the length of the fade clip, so the level loads
		// only once the screen has faded out.
		Music.instance.StartCoroutine(Music.instance.FadeOut(fadeAnim["FadeIn"].length));
        yield return new WaitForSeconds(fadeAnim["FadeIn"].length);

        // A regular fight that has reached the last opponent ends the game instead of loading a
        // level.
        if (gameState.fightType == GameType.Regular && PlayerProfile.currentMatch >= GLO.NUM_OPPONENTS)
            gameState.GameOver();
        else if(gameState.fightType == GameType.Regular)
        {

            // matchType holds OpenRecap's raw argument, so only the exact string "Loss" or a match
            // index of 9 or higher routes to the coach tip level.
            if(gameState.currentMatch >= 9 || matchType == "Loss")
            {
            Application.LoadLevel(GLO.coachTipLevel);
            }
            else
            {
            Application.LoadLevel(GLO.sceneSelectLevel);
            }
        }
        else
        {
        // Non-regular fights always go back to scene select.
        Application.LoadLevel(GLO.sceneSelectLevel);
        }
	}
}
