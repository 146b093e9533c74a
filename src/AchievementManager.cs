/*
 * Tracks which achievement ids the current player has unlocked, keeps them in a per-player file
 * and shows a queued popup for each new unlock. When Game Center is selected and the player is
 * logged in, it also merges local and Game Center state in both directions. Unlocks enter through
 * UnlockAchievement, which grows currentAchievements, writes the file and enqueues the id; Update
 * then starts one DisplayAchievement coroutine at a time. The public arrays are parallel by index,
 * so achievementIds[i], gcAchievementIds[i], achievementTitles[i] and achievementIconNames[i]
 * describe one achievement. Scores go to a LocalLeaderboard and, when available, to Game Center.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AchievementManager : MonoBehaviour
{
	public enum AchievementSystem
	{
		None,
		Local,
		GameCenter
	}

	public AchievementSystem achievementSystem;
	private bool achievementsEnabled = true;
	/// <summary>
	/// True only when Start saw a logged-in Game Center session; it gates every Game Center call,
	/// and the later login and logout handlers do not update it.
	/// </summary>
	private bool gcAvailable;
	public AudioClip unlockClip;
	public GameObject achievementPanel;
	public GameCenterIntegration gameCenterIntegration;
	public Callback touchCallback;

	public UISprite achievementSprite;

	public UILabel achievementLabel;

	public Animation achievementAnim;

	/// <summary>
	/// Lookups scan this array and return -1 when an id is absent; callers treat -1 as an unknown
	/// or unmapped achievement.
	/// </summary>
	public int[] achievementIds;

	public string[] gcAchievementIds;

	public string[] achievementTitles;

	public string[] achievementDescriptions;

	public string[] achievementCompleteDescriptions;

	public string[] achievementIconNames;

	/// <summary>
	/// Unlocked ids in unlock order. The array is replaced, not resized, on each unlock and on
	/// every player change, so references returned by GetAchievements go stale.
	/// </summary>
	private int[] currentAchievements;

	/// <summary>
	/// Prefixed to the player id before hashing in GetFilenameForPlayerId; changing it moves every
	/// player to a different file.
	/// </summary>
	private string playerIdSalt = string.Empty;

	private string filename = "achievements";

	/// <summary>
	/// Empty means no Game Center player, which selects the shared file.
	/// </summary>
	private string playerId = string.Empty;

	/// <summary>
	/// Set while a popup coroutine runs, so Update starts at most one at a time.
	/// </summary>
	private bool showingNotification;

	public float animTime = 0.3f;

	public float displayTime = 1.5f;

	public Camera achievementCamera;
	
	public bool testAchievementLocalToGCSync;

	/// <summary>
	/// When true, unlocks are still recorded and saved, but QueueAchievementDisplay ignores them
	/// and Update never dequeues.
	/// </summary>
	public bool noNewAchievementMode;

	/// <summary>
	/// Holds boxed int ids; Update casts each one back when dequeuing.
	/// </summary>
	private Queue notificationQueue = new Queue();

	/// <summary>
	/// Last list delivered by Game Center; SyncWithGameCenter reads it.
	/// </summary>
	private List<GameCenterAchievement> currentGCAchievements = new List<GameCenterAchievement>();

	/// <summary>
	/// Raised at the end of every sync that passes the Game Center check, whether or not anything
	/// changed.
	/// </summary>
	public event AchievementManagerEventHandler SyncedWithGameCenter;
	
	private void DebugAchievements()
	{
		for (int i = 0; i < currentAchievements.Length; i++)
		{
			Debug.Log(i + ": " + currentAchievements[i]);
		}
	}

	private void Start()
	{
		if (!noNewAchievementMode)
		{
			notificationQueue = new Queue();
		}
		// The lookup, the login check and handler attachment happen only in Game Center mode, and
		// handlers are attached only when the player is already logged in at this point.
		if (achievementSystem == AchievementSystem.GameCenter)
		{
			if (gameCenterIntegration == null)
			{
				gameCenterIntegration = (GameCenterIntegration)FindObjectOfType(typeof(GameCenterIntegration));
			}
			if (GameObject.Find("GameCenterManager"))
			{
				Debug.Log("Starting AchievementManager");
				if (achievementsEnabled)
				{
					gcAvailable = gameCenterIntegration.isLoggedIn;
				}
				else
				{
					gcAvailable = false;
				}
				if (gcAvailable)
				{
					AttachAuthenticationHandlers();
					ChangeGameCenterPlayer(gameCenterIntegration.playerIdentifier());
					// The request is asynchronous; its result arrives in GCAchievementsLoaded,
					// which runs the two-way sync.
					gameCenterIntegration.getAchievements();
				}
			}
			else
			{
				gcAvailable = false;
				ChangeGameCenterPlayer(string.Empty);
			}
		}
		// Runs in every mode and after ChangeGameCenterPlayer, reloading the file for whatever
		// playerId is now set; in None mode it yields an empty array.
		currentAchievements = LoadAchievements();
	}

	public int GetTopLocalScore(string categoryId)
	{
		// Constructing the leaderboard creates zero-filled files when the category has none, so a
		// new category returns 0.
		LocalLeaderboard localLeaderboard = new LocalLeaderboard(categoryId);

		return localLeaderboard.TopScores[0];
	}

	public bool ReportScore(int points, string categoryId)
	{
		LocalLeaderboard localLeaderboard = new LocalLeaderboard(categoryId);

		int result = localLeaderboard.PostScore(points);
		
		if (achievementSystem == AchievementSystem.GameCenter)
		{
			if (gcAvailable)
			{
				gameCenterIntegration.reportScore(points, categoryId);
			}
			else
			{
				Debug.Log("GameCenter is not available");
			}
		}
		// Rank 0 means the score became the new top entry. Example: stored scores 50,40,30,20,10;
		// posting 60 gives rank 0 and true, posting 45 gives rank 1 and false, and posting 5 gives
		// -1 and false.
		if (result == 0)
		{
			return true;
		}
		return false;
	}

	public void ReportScoreFinished(string param)
	{
		Debug.Log("Score reported to GC successfully.");
	}

	public void ReportScoreFailed(string error)
	{
		Debug.Log("Score report to GC FAILED. Message: " + error);
	}

	public void OnDisable()
	{
		// Unsubscribes from the static Game Center events so they do not keep calling into a
		// disabled or destroyed component.
		RemoveEventHandlers();
	}

	/// <summary>
	/// Subscribes to static GameCenterManager events; each call adds another subscription, so it
	/// must be paired with RemoveEventHandlers.
	/// </summary>
	public void AttachAuthenticationHandlers()
	{
		if (achievementSystem == AchievementSystem.GameCenter)
		{
			GameCenterManager.playerAuthenticated += new Action(PlayerLoggedIn);
			GameCenterManager.playerLoggedOut += new Action(PlayerLoggedOut);
			GameCenterManager.playerFailedToAuthenticate += new Action<string>(PlayerLoginFailed);
			GameCenterManager.achievementsLoaded += new Action<List<GameCenterAchievement>>(GCAchievementsLoaded);
			GameCenterManager.loadAchievementsFailed += new Action<string>(GCAchievementsLoadFailed);
			GameCenterManager.reportScoreFinished += new Action<string>(ReportScoreFinished);
			GameCenterManager.reportScoreFailed += new Action<string>(ReportScoreFailed);
		}
	}

	public void RemoveEventHandlers()
	{
		if (achievementSystem == AchievementSystem.GameCenter)
		{
			// Removal works with fresh delegate instances because delegates compare equal when
			// their target and method match.
			GameCenterManager.playerAuthenticated -= new Action(PlayerLoggedIn);
			GameCenterManager.playerLoggedOut -= new Action(PlayerLoggedOut);
			GameCenterManager.playerFailedToAuthenticate -= new Action<string>(PlayerLoginFailed);
			GameCenterManager.achievementsLoaded -= new Action<List<GameCenterAchievement>>(GCAchievementsLoaded);
			GameCenterManager.loadAchievementsFailed -= new Action<string>(GCAchievementsLoadFailed);
			GameCenterManager.reportScoreFinished -= new Action<string>(ReportScoreFinished);
			GameCenterManager.reportScoreFailed -= new Action<string>(ReportScoreFailed);
		}
	}

	public void GCAchievementsLoaded(List<GameCenterAchievement> achievements)
	{
		// A null list is ignored and leaves the previous Game Center state in place.
		if (achievements != null)
		{
			currentGCAchievements = achievements;
			SyncWithGameCenter();
		}
	}

	public void GCAchievementsLoadFailed(string error)
	{
		Debug.LogError("Achievements Load failed: " + error);
	}

	public void PlayerLoggedIn()
	{
		ChangeGameCenterPlayer(gameCenterIntegration.playerIdentifier());
	}

	public void PlayerLoggedOut()
	{
		ChangeGameCenterPlayer(string.Empty);
	}

	public void PlayerLoginFailed(string error)
	{
		Debug.LogError("Player login failed: " + error);
		ChangeGameCenterPlayer(string.Empty);
	}

	/// <summary>
	/// The empty id maps to the shared file; any other id is hashed, salted by playerIdSalt, so each
	/// player gets a separate file.
	/// </summary>
	public string GetFilenameForPlayerId(string playerId)
	{
		if (playerId == string.Empty)
		{
			return filename + ".ia";
		}
		return filename + "_" + S.Md5Sum(playerIdSalt + playerId) + ".ia";
	}

	private void Update()
	{
		if (achievementSystem != AchievementSystem.None && !noNewAchievementMode && !showingNotification && notificationQueue.Count > 0)
		{
			StartCoroutine(DisplayAchievement((int)notificationQueue.Dequeue()));
		}
	}

	/// <summary>
	/// Both branches store the argument, so playerId always ends up equal to it. The reload then
	/// replaces the in-memory list, dropping unlocks made by SilentlyUnlockAchievement that were
	/// not written yet.
	/// </summary>
	private void ChangeGameCenterPlayer(string playerId)
	{
		if (playerId != string.Empty)
		{
			this.playerId = playerId;
		}
		else
		{
			this.playerId = string.Empty;
		}
		currentAchievements = LoadAchievements();
	}

	/// <summary>
	/// Runs two passes. First, every completed Game Center achievement missing locally is unlocked
	/// silently, with no popup. Then every local id that has a Game Center identifier not in the
	/// completed list is reported at 100 percent. Example: local ids {1,2} and Game Center
	/// completed only id 1's identifier; pass one changes nothing and pass two reports id 2's
	/// identifier.
	/// </summary>
	public void SyncWithGameCenter()
	{
		if (achievementSystem == AchievementSystem.GameCenter && gcAvailable)
		{
			bool changed = false;
			List<string> completedIdentifiers = new List<string>();
			foreach (GameCenterAchievement gcAchievement in currentGCAchievements)
			{
				if (gcAchievement.completed)
				{
					int achievementId = GetAchievementIdForGCAchievementIdentifier(gcAchievement.identifier);
					if (!IsAchievementUnlocked(achievementId))
					{
						SilentlyUnlockAchievement(achievementId);
						changed = true;
					}
					// Collected whether or not it was new locally, so pass two skips every
					// achievement that Game Center already marks complete.
					completedIdentifiers.Add(gcAchievement.identifier);
				}
			}
			foreach (int id in currentAchievements)
			{
				string gcIdentifier = GetGCIdentifierForAchievementId(id);
				// A local id with no Game Center mapping gives an empty identifier and is not
				// reported.
				if (gcIdentifier != string.Empty && !completedIdentifiers.Contains(gcIdentifier))
				{
					int index = GetIndexForGCAchievementIdentifier(gcIdentifier);
					gameCenterIntegration.reportAchievement(gcAchievementIds[index], 100f);
					changed = true;
				}
			}
			// The file is rewritten only when a pass unlocked or reported something.
			if (changed)
			{
				FileIO.WriteIntArrayToFile(FileIO.GetDocumentsPath() + GetFilenameForPlayerId(playerId), currentAchievements);
			}
			if (SyncedWithGameCenter != null)
			{
				SyncedWithGameCenter();
			}
		}
	}

	/// <summary>
	/// Linear scan that keeps the last match, so duplicate ids resolve to the highest index;
	/// returns -1 when the id is absent.
	/// </summary>
	private int GetIndexForAchievementId(int achievementId)
	{
		int result = -1;
		for (int i = 0; i < achievementIds.Length; i++)
		{
			if (achievementIds[i] == achievementId)
			{
				result = i;
			}
		}
		return result;
	}

	private int GetAchievementIdForGCAchievementIdentifier(string gcIdentifier)
	{
		int index = GetIndexForGCAchievementIdentifier(gcIdentifier);
		if (index != -1)
		{
			return achievementIds[index];
		}
		return -1;
	}

	private int GetIndexForGCAchievementIdentifier(string gcIdentifier)
	{
		// Array.IndexOf returns the first matching index, or -1 when there is no match.
		return Array.IndexOf(gcAchievementIds, gcIdentifier);
	}

	/// <summary>
	/// Uses the same last-match scan as GetIndexForAchievementId; an empty string, not null,
	/// signals that there is no mapping.
	/// </summary>
	private string GetGCIdentifierForAchievementId(int achievementId)
	{
		int index = -1;
		for (int i = 0; i < achievementIds.Length; i++)
		{
			if (achievementIds[i] == achievementId)
			{
				index = i;
			}
		}
		if (index != -1)
		{
			return gcAchievementIds[index];
		}
		return string.Empty;
	}

	/// <summary>
	/// Shows one popup and clears the busy flag only when done. With the default values the panel
	/// springs in and holds until animTime + displayTime = 1.8 s, then reverses for another 0.3 s,
	/// 2.1 s in total.
	/// </summary>
	public IEnumerator DisplayAchievement(int achievementId)
	{
		if (achievementSystem == AchievementSystem.None)
		{
			yield break;
		}
		NGUITools.SetActive(achievementPanel, true);
		int index = -1;
		index = GetIndexForAchievementId(achievementId);
		// Unknown ids hide the panel again and return before showingNotification is set, so Update
		// can start the next queued id on the following frame.
		if (index == -1)
		{
			Debug.Log("Attempted to display unknown achievement ID " + achievementId);
			NGUITools.SetActive(achievementPanel, false);
			yield break;
		}
		// The bracketed hex is an NGUI colour tag applied to the title text.
		achievementLabel.text = "ACHIEVEMENT UNLOCKED!\n[009900]" + achievementTitles[index];
		achievementSprite.spriteName = achievementIconNames[index];
		ActiveAnimation.Play(achievementAnim, "AchievementPopupSpring", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
		// StartCoroutine runs this body up to the first yield at once, so the flag is already true
		// when Update returns.
		showingNotification = true;
		NGUITools.PlaySound(unlockClip);
		yield return new WaitForSeconds(animTime + displayTime);
		ActiveAnimation.Play(achievementAnim, "AchievementPopupSpring", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DisableAfterReverse);
		yield return new WaitForSeconds(animTime);
		showingNotification = false;
		NGUITools.SetActive(achievementPanel, false);
		yield break;
	}

	public int[] LoadAchievements()
	{
		if (achievementSystem == AchievementSystem.None)
		{
			return new int[0];
		}
		return FileIO.ReadFileToIntArray(FileIO.GetDocumentsPath() + GetFilenameForPlayerId(playerId));
	}

	public int[] GetAchievements()
	{
		// Returns the live array, not a copy.
		return currentAchievements;
	}

	public bool IsAchievementUnlocked(int achievementId)
	{
		for (int i = 0; i < currentAchievements.Length; i++)
		{
			if (achievementId == currentAchievements[i])
			{
				return true;
			}
		}
		return false;
	}

	public void QueueAchievementDisplay(int achievementId)
	{
		if (achievementSystem == AchievementSystem.None)
		{
			return;
		}
		if (!noNewAchievementMode)
		{
			// Only queues the id; Update shows it once no popup is running.
			notificationQueue.Enqueue(achievementId);
		}
	}

	/// <summary>
	/// Adds the id in memory and reports it to Game Center when available, but writes no file and
	/// shows no popup; UnlockAchievement adds both of those.
	/// </summary>
	public void SilentlyUnlockAchievement(int achievementId)
	{
		if (achievementSystem == AchievementSystem.None)
		{
			return;
		}
		if (!achievementsEnabled)
		{
			return;
		}
		// Non-positive ids are logged but still unlocked.
		if (achievementId <= 0)
		{
			Debug.LogWarning("Warning: negative achievement id " + achievementId + " passed to SilentlyUnlockAchievement");
		}
		if (IsAchievementUnlocked(achievementId))
		{
			Debug.Log("Achievement Already Unlocked: " + achievementId);
			return;
		}
		Debug.Log("Trying to silently unlock achievement " + achievementId);
		// Copies into an array one element longer; for example, {3,7} unlocking 9 gives {3,7,9}.
		int[] array = new int[currentAchievements.Length + 1];
		for (int i = 0; i < currentAchievements.Length; i++)
		{
			array[i] = currentAchievements[i];
		}
		array[currentAchievements.Length] = achievementId;
		currentAchievements = array;
		if (achievementSystem == AchievementSystem.GameCenter && gcAvailable)
		{
			int indexForAchievementId = GetIndexForAchievementId(achievementId);
			Debug.Log("Online achievement index for " + achievementId + " is " + indexForAchievementId);
			// Ids without an entry in achievementIds stay local only.
			if (indexForAchievementId != -1)
			{
				Debug.Log("Reporting achievement " + gcAchievementIds[indexForAchievementId] + " to GC");
				gameCenterIntegration.reportAchievement(gcAchievementIds[indexForAchievementId], 100f);
			}
		}
	}

	public void UnlockAchievement(int achievementId)
	{
		if (achievementSystem == AchievementSystem.None)
		{
			return;
		}
		if (!achievementsEnabled)
		{
			return;
		}
		// This check stops a second save and popup for an id the player already holds.
		if (IsAchievementUnlocked(achievementId))
		{
			return;
		}
		SilentlyUnlockAchievement(achievementId);
		// The save comes after the in-memory add so the file includes the new id; the popup is
		// queued last.
		FileIO.WriteIntArrayToFile(FileIO.GetDocumentsPath() + GetFilenameForPlayerId(playerId), currentAchievements);
		QueueAchievementDisplay(achievementId);
	}

	public void SubmitHighScore(int score, string displayString, int leaderboardId)
	{
	}

	/// <summary>
	/// Signature of the SyncedWithGameCenter event: it takes no arguments and returns nothing.
	/// </summary>
	public delegate void AchievementManagerEventHandler();
}
