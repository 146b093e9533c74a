using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Tracks unlocked achievement ids in a per-player file, mirrors them to Game Center when logged
/// in, and shows queued unlock pop-ups one at a time.
/// </summary>
public class AchievementManager : MonoBehaviour
{
	public enum AchievementSystem
	{
		None,
		Local,
		GameCenter
	}

	public AchievementManager.AchievementSystem achievementSystem;
	private bool achievementsEnabled = true;
	private bool gcAvailable;
	public AudioClip unlockClip;
	public GameObject achievementPanel;
	public GameCenterIntegration gameCenterIntegration;
	public Callback touchCallback;

	public UISprite achievementSprite;

	public UILabel achievementLabel;

	public Animation achievementAnim;

	/// <summary>
	/// achievementIds, gcAchievementIds, achievementTitles and achievementIconNames are parallel
	/// arrays indexed together, so they must have the same length and order.
	/// </summary>
	public int[] achievementIds;

	public string[] gcAchievementIds;

	public string[] achievementTitles;

	public string[] achievementDescriptions;

	public string[] achievementCompleteDescriptions;

	public string[] achievementIconNames;

	private int[] currentAchievements;

	private string ps = string.Empty;

	private string filename = "achievements";

	private string playerId = string.Empty;

	private bool showingNotification;

	public float animTime = 0.3f;

	public float displayTime = 1.5f;

	public Camera achievementCamera;
	
	public bool testAchievementLocalToGCSync;

	public bool noNewAchievementMode;

	private Queue notificationQueue = new Queue();

	private List<GameCenterAchievement> currentGCAchievements = new List<GameCenterAchievement>();

	public event AchievementManager.AchievementManagerEventHandler SyncedWithGameCenter;
	
	private void DebugAchievements()
	{
		for (int i = 0; i < this.currentAchievements.Length; i++)
		{
			Debug.Log(i + ": " + this.currentAchievements[i]);
		}
	}

	private void Start()
	{
		if (!this.noNewAchievementMode)
		{
			this.notificationQueue = new Queue();
		}
		// The player id must be set before LoadAchievements below, because it selects which
		// achievements file is read.
		if (this.achievementSystem == AchievementManager.AchievementSystem.GameCenter)
		{
			if (this.gameCenterIntegration == null)
			{
				this.gameCenterIntegration = (GameCenterIntegration)UnityEngine.Object.FindObjectOfType(typeof(GameCenterIntegration));
			}
			if (GameObject.Find("GameCenterManager"))
			{
				Debug.Log("Starting AchievementManager");
				if (this.achievementsEnabled)
				{
					this.gcAvailable = this.gameCenterIntegration.isLoggedIn;
				}
				else
				{
					this.gcAvailable = false;
				}
				if (this.gcAvailable)
				{
					this.AttachAuthenticationHandlers();
					this.ChangeGameCenterPlayer(this.gameCenterIntegration.playerIdentifier());
					this.gameCenterIntegration.getAchievements();
				}
			}
			else
			{
				this.gcAvailable = false;
				this.ChangeGameCenterPlayer(string.Empty);
			}
		}
		this.currentAchievements = this.LoadAchievements();
	}

	public int GetTopLocalScore(string categoryId)
	{
		LocalLeaderboard localLeaderboard = new LocalLeaderboard(categoryId);

		// Constructing the leaderboard creates zeroed files if none exist, so this returns 0
		// rather than failing for an unseen category.
		return localLeaderboard.TopScores[0];
	}

	public bool ReportScore(int points, string categoryId)
	{
		LocalLeaderboard localLeaderboard = new LocalLeaderboard(categoryId);

		int result = localLeaderboard.PostScore(points);
		
		if (this.achievementSystem == AchievementManager.AchievementSystem.GameCenter)
		{
			if (this.gcAvailable)
			{
				this.gameCenterIntegration.reportScore(points, categoryId);
			}
			else
			{
				Debug.Log("GameCenter is not available");
			}
		}
		// True only when the score became the new top entry.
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
		this.RemoveEventHandlers();
	}

	/// <summary>
	/// Subscribes to static events; RemoveEventHandlers must run on disable, or the static event
	/// keeps this object alive and handlers run twice after re-attaching.
	/// </summary>
	public void AttachAuthenticationHandlers()
	{
		if (this.achievementSystem == AchievementManager.AchievementSystem.GameCenter)
		{
			GameCenterManager.playerAuthenticated += new Action(this.PlayerLoggedIn);
			GameCenterManager.playerLoggedOut += new Action(this.PlayerLoggedOut);
			GameCenterManager.playerFailedToAuthenticate += new Action<string>(this.PlayerLoginFailed);
			GameCenterManager.achievementsLoaded += new Action<List<GameCenterAchievement>>(this.GCAchievementsLoaded);
			GameCenterManager.loadAchievementsFailed += new Action<string>(this.GCAchievementsLoadFailed);
			GameCenterManager.reportScoreFinished += new Action<string>(ReportScoreFinished);
			GameCenterManager.reportScoreFailed += new Action<string>(ReportScoreFailed);
		}
	}

	public void RemoveEventHandlers()
	{
		if (this.achievementSystem == AchievementManager.AchievementSystem.GameCenter)
		{
			GameCenterManager.playerAuthenticated -= new Action(this.PlayerLoggedIn);
			GameCenterManager.playerLoggedOut -= new Action(this.PlayerLoggedOut);
			GameCenterManager.playerFailedToAuthenticate -= new Action<string>(this.PlayerLoginFailed);
			GameCenterManager.achievementsLoaded -= new Action<List<GameCenterAchievement>>(this.GCAchievementsLoaded);
			GameCenterManager.loadAchievementsFailed -= new Action<string>(this.GCAchievementsLoadFailed);
			GameCenterManager.reportScoreFinished -= new Action<string>(ReportScoreFinished);
			GameCenterManager.reportScoreFailed -= new Action<string>(ReportScoreFailed);
		}
	}

	public void GCAchievementsLoaded(List<GameCenterAchievement> achievements)
	{
		if (achievements != null)
		{
			this.currentGCAchievements = achievements;
			this.SyncWithGameCenter();
		}
	}

	public void GCAchievementsLoadFailed(string error)
	{
		Debug.LogError("Achievements Load failed: " + error);
	}

	public void PlayerLoggedIn()
	{
		this.ChangeGameCenterPlayer(this.gameCenterIntegration.playerIdentifier());
	}

	public void PlayerLoggedOut()
	{
		this.ChangeGameCenterPlayer(string.Empty);
	}

	public void PlayerLoginFailed(string error)
	{
		Debug.LogError("Player login failed: " + error);
		this.ChangeGameCenterPlayer(string.Empty);
	}

	/// <summary>
	/// The empty id maps to the shared file; any other id is hashed, salted by ps, so each player
	/// gets a separate file.
	/// </summary>
	public string GetFilenameForPlayerId(string playerId)
	{
		if (playerId == string.Empty)
		{
			return this.filename + ".ia";
		}
		return this.filename + "_" + S.Md5Sum(this.ps + playerId) + ".ia";
	}

	private void Update()
	{
		if (this.achievementSystem != AchievementManager.AchievementSystem.None && !this.noNewAchievementMode && !this.showingNotification && this.notificationQueue.Count > 0)
		{
			// showingNotification gates this, so only one pop-up coroutine runs at a time; the
			// rest wait in the queue.
			base.StartCoroutine(this.DisplayAchievement((int)this.notificationQueue.Dequeue()));
		}
	}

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
		this.currentAchievements = this.LoadAchievements();
	}

	/// <summary>
	/// Two-way merge: completed Game Center achievements are unlocked locally, then local unlocks
	/// missing online are reported. The file is written only if something changed.
	/// </summary>
	public void SyncWithGameCenter()
	{
		if (this.achievementSystem == AchievementManager.AchievementSystem.GameCenter && this.gcAvailable)
		{
			bool flag = false;
			List<string> list = new List<string>();
			foreach (GameCenterAchievement current in this.currentGCAchievements)
			{
				if (current.completed)
				{
					int achievementIdForGCAchievementIdentifier = this.GetAchievementIdForGCAchievementIdentifier(current.identifier);
					if (!this.IsAchievementUnlocked(achievementIdForGCAchievementIdentifier))
					{
						this.SilentlyUnlockAchievement(achievementIdForGCAchievementIdentifier);
						flag = true;
					}
					list.Add(current.identifier);
				}
			}
			int[] array = this.currentAchievements;
			for (int i = 0; i < array.Length; i++)
			{
				int id = array[i];
				string gCIdentifierForAchievementId = this.GetGCIdentifierForAchievementId(id);
				// A local id with no Game Center mapping gives an empty identifier and is not
				// reported.
				if (gCIdentifierForAchievementId != string.Empty && !list.Contains(gCIdentifierForAchievementId))
				{
					int indexForGCAchievementIdentifier = this.GetIndexForGCAchievementIdentifier(gCIdentifierForAchievementId);
					this.gameCenterIntegration.reportAchievement(this.gcAchievementIds[indexForGCAchievementIdentifier], 100f);
					flag = true;
				}
			}
			if (flag)
			{
				FileIO.WriteIntArrayToFile(FileIO.GetDocumentsPath() + this.GetFilenameForPlayerId(this.playerId), this.currentAchievements);
			}
			if (this.SyncedWithGameCenter != null)
			{
				this.SyncedWithGameCenter();
			}
		}
	}

	/// <summary>
	/// Returns the last matching index if ids repeat, or -1 if not found.
	/// </summary>
	private int GetIndexForAchievementId(int achievementId)
	{
		int result = -1;
		for (int i = 0; i < this.achievementIds.Length; i++)
		{
			if (this.achievementIds[i] == achievementId)
			{
				result = i;
			}
		}
		return result;
	}

	private int GetAchievementIdForGCAchievementIdentifier(string gcIdentifier)
	{
		int indexForGCAchievementIdentifier = this.GetIndexForGCAchievementIdentifier(gcIdentifier);
		if (indexForGCAchievementIdentifier != -1)
		{
			return this.achievementIds[indexForGCAchievementIdentifier];
		}
		return -1;
	}

	private int GetIndexForGCAchievementIdentifier(string gcIdentifier)
	{
		return Array.IndexOf<string>(this.gcAchievementIds, gcIdentifier);
	}

	private string GetGCIdentifierForAchievementId(int achievementId)
	{
		int num = -1;
		for (int i = 0; i < this.achievementIds.Length; i++)
		{
			if (this.achievementIds[i] == achievementId)
			{
				num = i;
			}
		}
		if (num != -1)
		{
			return this.gcAchievementIds[num];
		}
		return string.Empty;
	}

	public IEnumerator DisplayAchievement(int achievementId)
	{
		if (this.achievementSystem == AchievementManager.AchievementSystem.None)
		{
			yield break;
		}
		NGUITools.SetActive(this.achievementPanel, true);
		int index = -1;
		index = this.GetIndexForAchievementId(achievementId);
		if (index == -1)
		{
			Debug.Log("Attempted to display unknown achievement ID " + achievementId);
			NGUITools.SetActive(this.achievementPanel, false);
			yield break;
		}
		this.achievementLabel.text = "ACHIEVEMENT UNLOCKED!\n[009900]" + this.achievementTitles[index];
		this.achievementSprite.spriteName = this.achievementIconNames[index];
		ActiveAnimation.Play(this.achievementAnim, "AchievementPopupSpring", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
		this.showingNotification = true;
		NGUITools.PlaySound(this.unlockClip);
		// The forward spring plays for animTime, then the pop-up stays for displayTime before the
		// reverse animation.
		yield return new WaitForSeconds(this.animTime + this.displayTime);
		ActiveAnimation.Play(this.achievementAnim, "AchievementPopupSpring", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DisableAfterReverse);
		yield return new WaitForSeconds(this.animTime);
		this.showingNotification = false;
		NGUITools.SetActive(this.achievementPanel, false);
		yield break;
	}

	public int[] LoadAchievements()
	{
		if (this.achievementSystem == AchievementManager.AchievementSystem.None)
		{
			return new int[0];
		}
		return FileIO.ReadFileToIntArray(FileIO.GetDocumentsPath() + this.GetFilenameForPlayerId(this.playerId));
	}

	public int[] GetAchievements()
	{
		return this.currentAchievements;
	}

	public bool IsAchievementUnlocked(int achievementId)
	{
		for (int i = 0; i < this.currentAchievements.Length; i++)
		{
			if (achievementId == this.currentAchievements[i])
			{
				return true;
			}
		}
		return false;
	}

	public void QueueAchievementDisplay(int achievementId)
	{
		if (this.achievementSystem == AchievementManager.AchievementSystem.None)
		{
			return;
		}
		if (!this.noNewAchievementMode)
		{
			this.notificationQueue.Enqueue(achievementId);
		}
	}

	/// <summary>
	/// Adds the id to memory and reports it online, but does not write the file or queue a pop-up;
	/// callers persist it themselves.
	/// </summary>
	public void SilentlyUnlockAchievement(int achievementId)
	{
		if (this.achievementSystem == AchievementManager.AchievementSystem.None)
		{
			return;
		}
		if (!this.achievementsEnabled)
		{
			return;
		}
		if (achievementId <= 0)
		{
			Debug.LogWarning("Warning: negative achievement id " + achievementId + " passed to SilentlyUnlockAchievement");
		}
		if (this.IsAchievementUnlocked(achievementId))
		{
			Debug.Log("Achievement Already Unlocked: " + achievementId);
			return;
		}
		Debug.Log("Trying to silently unlock achievement " + achievementId);
		// The array grows by one on each unlock; unlock order is kept.
		int[] array = new int[this.currentAchievements.Length + 1];
		for (int i = 0; i < this.currentAchievements.Length; i++)
		{
			array[i] = this.currentAchievements[i];
		}
		array[this.currentAchievements.Length] = achievementId;
		this.currentAchievements = array;
		if (this.achievementSystem == AchievementManager.AchievementSystem.GameCenter && this.gcAvailable)
		{
			int indexForAchievementId = this.GetIndexForAchievementId(achievementId);
			Debug.Log("Online achievement index for " + achievementId + " is " + indexForAchievementId);
			if (indexForAchievementId != -1)
			{
				Debug.Log("Reporting achievement " + this.gcAchievementIds[indexForAchievementId] + " to GC");
				this.gameCenterIntegration.reportAchievement(this.gcAchievementIds[indexForAchievementId], 100f);
			}
		}
	}

	public void UnlockAchievement(int achievementId)
	{
		if (this.achievementSystem == AchievementManager.AchievementSystem.None)
		{
			return;
		}
		if (!this.achievementsEnabled)
		{
			return;
		}
		if (this.IsAchievementUnlocked(achievementId))
		{
			return;
		}
		this.SilentlyUnlockAchievement(achievementId);
		// Save after adding so the new id is on disk before the pop-up shows.
		FileIO.WriteIntArrayToFile(FileIO.GetDocumentsPath() + this.GetFilenameForPlayerId(this.playerId), this.currentAchievements);
		this.QueueAchievementDisplay(achievementId);
	}

	public void SubmitHighScore(int score, string displayString, int leaderboardId)
	{
	}

	public delegate void AchievementManagerEventHandler();
}
