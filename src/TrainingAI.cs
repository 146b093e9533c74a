/*
 * Runs a scripted boxing tutorial by walking the steps of a TutorialSequence asset. Each step's
 * type name is sent with SendMessage to the method of the same name here. Message steps pause time
 * and show the coach popup, and onNext advances past them. Exercise steps enable the player's
 * controls, reset a rep counter and sometimes schedule repeating enemy attacks. Player, enemy and
 * game state callbacks call didRep when they match currentTraining, and the rep that reaches
 * trainingReps moves on to the next message or to EndTraining. Begin needs LoadDefinitions to have
 * filled trainingSteps first.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TrainingAI : MonoBehaviour
{
    public Crowd crowd;
    public UILabel coachTextLabel;
    public GameObject coachPopup;
    public Animation coachPopupAnimation;
    public AudioClip snortSound;
    public AudioClip exerciseSound;
    public PlayerController playerController;
    public EnemyController enemyController;
    public GameState gameState;
    /// <summary>
    /// Index into trainingSteps of the current step. onNext, didRep, doJabWakeup and
    /// playerOnUseSpecial each move it forward by one.
    /// </summary>
    private int step = 0;
    public int currentTrainingIndex = 0;
    /// <summary>
    /// The exercise that the event callbacks compare against. Only DoRegularTraining sets it, so
    /// while a message is showing it still holds the last exercise.
    /// </summary>
    public TutorialStep.StepType currentTraining = TutorialStep.StepType.showMessage;
    /// <summary>
    /// Reps done in the current exercise. DoRegularTraining and doJabWakeup reset it to 0, and
    /// didRep raises it.
    /// </summary>
    private int trainingCounter;
    /// <summary>
    /// Target rep count. DoRegularTraining resets it to 3, and some exercises lower it to 1
    /// afterwards.
    /// </summary>
    public int trainingReps = 3;
    public bool skipForTesting = false;

    public GameObject powerupButton;
    public UILabel tutorialTitleLabel;
    public UILabel instructionsLabel;
    public UILabel repsLabel;
    public UISprite enemyIcon;
    public UIWidget instructionsBackground;

    public TutorialSequence trainingSequence;
    public TutorialStep[] trainingSteps;
    public string characterModel;

    public Animation fadeAnim;

    private Touch touch;
    private bool readyForNewTouches = true;

	// Use this for initialization
	public virtual IEnumerator Init ()
	{
        Debug.Log("TrainingAI.Init");
		// Controls stay off until an exercise step enables them.
		playerController.DisableAllControls();
		// Points the player and game state at this GameObject as their event handler, and gives
		// the enemy a reference back to this component.
		playerController.eventHandler = gameObject;
		gameState.eventHandler = gameObject;
		enemyController.canCounterAttack = false;
		enemyController.trainingAI = this;
        repsLabel.text = string.Empty;
        instructionsLabel.text = string.Empty;
		
		yield return null;

        NGUITools.SetActive(powerupButton, false);
	}

    public virtual void LoadDefinitions(int tutorialIndex)
    {
        // Keeps the index within 0..9. For example, 12 becomes 9, giving the path
        // "TutorialSequences/TutorialSequence-Desktop-9", and -1 becomes 0.
        currentTrainingIndex = Mathf.Clamp(tutorialIndex, 0, 9);

        string path = "TutorialSequences/TutorialSequence-Desktop-" + currentTrainingIndex;
        trainingSequence = Resources.Load(path, typeof(TutorialSequence)) as TutorialSequence;
        if (trainingSequence == null)
            Debug.LogError("Couldn't load training sequence at " + path);

        AnalyticsWrapper.instance.RecordEvent("Training", "Level-" + currentTrainingIndex);

        tutorialTitleLabel.text = trainingSequence.title.ToUpper();
        characterModel = trainingSequence.characterModel;

        snortSound = trainingSequence.characterHeySound;

        // The enemy icon uses the character model name as its sprite name.
        enemyIcon.spriteName = characterModel;

        trainingSteps = trainingSequence.steps;
    }

    
    public virtual IEnumerator Begin()
    {
        enemyController.BeginTraining();

        enemyController.Idle();
        
        yield return new WaitForSeconds(0.75f);

        // Starts the first step by calling the method whose name equals the step type, such as
        // showMessage or doJabTraining, with step (0 here) as its index.
        SendMessage(trainingSteps[0].type.ToString(), step);
    }
	
	public virtual void showInterfaceTips ()
	{
		// not needed
	}
	
	public virtual IEnumerator showMessage(int index)
	{
        gameState.ResetState();
        yield return null;
        // A time scale of 0 freezes the fight while the message is read. The next exercise step's
        // DoRegularTraining sets it back to 1.
        Time.timeScale = 0;
        MouseHider.ShowMouse(true);

        // Only overwrite the panel if the panel is currently closed
        if (!coachPopup.activeInHierarchy)
        {
            instructionsLabel.text = string.Empty;
            repsLabel.text = string.Empty;

            NGUITools.PlaySound(snortSound);
            ActiveAnimation.Play(coachPopupAnimation, "AnimatePanel", AnimationOrTween.Direction.Forward, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);
        }

        // The text is replaced whether or not the panel was already open.
        coachTextLabel.text = trainingSteps[index].message;
	}

    /// <summary>
    /// This only advances from message (showMessage) steps. Exercise steps advance through didRep or
    /// playerOnUseSpecial instead.
    /// </summary>
    public virtual void onNext()
    {
        if (trainingSteps[step].type == TutorialStep.StepType.showMessage) // this is a showMessage step
        {
            // And we aren't on the last step
            if (step + 1 < trainingSteps.Length)
            {
                // Advance the step
                step++;

                // unpause;
                if (trainingSteps[step].type != TutorialStep.StepType.showMessage)
                {
                    closeMessage();
                    MouseHider.ShowMouse(false);
                }

                // Do Instructions
                instructionsLabel.text = trainingSteps[step].instructions;
                // A step with instructions shows the background and the rep count. A step without
                // them clears the rep text and hides the background.
                if (instructionsLabel.text != string.Empty)
                {
                    instructionsBackground.enabled = true;
                    UpdateReps();
                }
                else
                {
                    instructionsBackground.enabled = false;
                    repsLabel.text = string.Empty;
                }

                // Begin Current Step
                SendMessage(trainingSteps[step].type.ToString(), step);
            }
            else
                // When all steps are done we change to the next scene
                StartCoroutine(EndTraining());
        }
    }
	
	public virtual IEnumerator EndTraining ()
	{
        StartCoroutine(Music.instance.FadeOut(1.0f));

        // Plays the fade animation in reverse while the music fades out over one second.
        ActiveAnimation.Play(fadeAnim, "FadeIn", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.EnableThenPlay, AnimationOrTween.DisableCondition.DoNotDisable);

        GameSession.activeProfileIndex = 1;
        GameSession.fightType = GameType.QUICK;
        // Indexes levelNames and matchCharacters only when currentMatch is below
        // GLO.NUM_OPPONENTS. Otherwise the previous next stage and opponent names are left as they
        // were.
        if (PlayerProfile.currentMatch < GLO.NUM_OPPONENTS)
        {
            GameSession.nextStageName = BeastBoxingInfo.Instance.levelNames[PlayerProfile.currentMatch];
            GameSession.nextOpponentName = BeastBoxingInfo.Instance.matchCharacters[PlayerProfile.currentMatch];
        }

        // Waits in real time because the time scale may be 0, for example when the tutorial is
        // skipped during a message, and scaled waits would then never finish.
        float endTime = Time.realtimeSinceStartup + fadeAnim["FadeIn"].length;
        while (Time.realtimeSinceStartup < endTime)
            yield return null;

        MouseHider.ShowMouse(true);
        // The time scale is restored before the level loads, so the next scene does not start
        // paused.
        Time.timeScale = 1.0f;
        Application.LoadLevel(GLO.sceneSelectLevel);
	}

    public virtual void SkipTutorial()
    {
        StartCoroutine(EndTraining());
    }

	public virtual void closeMessage()
	{
        // Plays the panel animation in reverse and disables it afterwards. When this disables
        // coachPopup, the next showMessage finds the panel closed and plays the opening animation
        // again.
        ActiveAnimation.Play(coachPopupAnimation, "AnimatePanel", AnimationOrTween.Direction.Reverse, AnimationOrTween.EnableCondition.DoNothing, AnimationOrTween.DisableCondition.DisableAfterReverse);
    }
	
	// mattack 1 : Jab wakeup
	public virtual IEnumerator doJabWakeup(int index)
	{
        yield return null;
		// unpause
        Time.timeScale = 1;
		enemyController.StartCoroutine(enemyController.Jab(GLO.SIDE_RIGHT));
		trainingCounter = 0;
		yield return new WaitForSeconds(1.0f);
		// Moves on to the next message without counting any reps.
		step++;
		StartCoroutine(showMessage(step));
	}
	
	
	public virtual void DoRegularTraining (TutorialStep.StepType type)
	{
        // Every exercise starts with a target of 3. Exercises that need fewer overwrite it after
        // this call and call UpdateReps again so the label shows the lowered target.
        trainingReps = 3;
        playerController.EnableControl(GLO.jabAction);
        playerController.EnableControl(GLO.hookAction);
        playerController.EnableControl(GLO.uppercutAction);
        playerController.EnableControl(GLO.blockAction);
        playerController.EnableControl(GLO.dodgeAction);
        // Resumes the game after the message step that led here.
        Time.timeScale = 1;
        playerController.Idle();
        trainingCounter = 0;
		// Decides which of the event callbacks below count as reps.
		currentTraining = type;
        UpdateReps();
	}

	public virtual void doJabTraining (int index)
	{
		DoRegularTraining(TutorialStep.StepType.doJabTraining);
	}
	
	public virtual void doHookTraining (int index)
	{
		DoRegularTraining(TutorialStep.StepType.doHookTraining);
	}

	public virtual void doUppercutTraining (int index)
	{
        DoRegularTraining(TutorialStep.StepType.doUppercutTraining);
    }

    public virtual void doJabHookComboTraining (int index)
    {
        DoRegularTraining(TutorialStep.StepType.doJabHookComboTraining);
    }

	public virtual void doRangeTraining (int index)
	{
        DoRegularTraining(TutorialStep.StepType.doRangeTraining);
    }
	
	public virtual void doOnFireTraining (int index)
	{
        DoRegularTraining(TutorialStep.StepType.doOnFireTraining);
        
		trainingReps = 1;
        
		enemyController.Idle();

        UpdateReps();

        // The enemy jabs every 2 seconds, starting after 2 seconds. playerOnFire stops this, or
        // CancelInvoke in didRep stops all repeating attacks.
        InvokeRepeating("PerformEnemyJab", 2.0f, 2.0f);
    }
	
    public virtual void doAccuracyTraining(int index)
    {
        DoRegularTraining(TutorialStep.StepType.doAccuracyTraining);
    }

    public virtual void doBlockAcrossRangeTraining(int index)
    {
        DoRegularTraining(TutorialStep.StepType.doBlockAcrossRangeTraining);
    }

    public virtual void doHeavyBreaksBlockTraining(int index)
    {
        DoRegularTraining(TutorialStep.StepType.doHeavyBreaksBlockTraining);
        
        trainingReps = 1;

        UpdateReps();
        
        // The enemy uses its special attack every 2 seconds. A broken block counts through
        // playerOnBlockBroken.
        InvokeRepeating("PerformEnemySpecial", 2.0f, 2.0f);
    }
    
	public virtual void doOneTwoComboTraining (int index)
	{
        DoRegularTraining(TutorialStep.StepType.doOneTwoComboTraining);
    }

	public virtual void doFatigueTraining (int index)
	{
        DoRegularTraining(TutorialStep.StepType.doFatigueTraining);
    }

	public virtual void doFastJabTraining (int index)
	{
        DoRegularTraining(TutorialStep.StepType.doFastJabTraining);
    }
	
	public virtual void doComboRhythmTraining (int index)
	{
        DoRegularTraining(TutorialStep.StepType.doComboRhythmTraining);
    }
	
	public virtual void doEnemyDefensiveTraining (int index)
	{
        DoRegularTraining(TutorialStep.StepType.doEnemyDefensiveTraining);
        trainingReps = 1;
        enemyController.Idle();
        // The enemy attacks and may counter. The single rep comes from enemyOnBecameDefensive
        // after a 2-second wait.
        enemyController.BeginAttack();
		enemyController.canCounterAttack = true;
        UpdateReps();
    }
	
	public virtual void doEnemyLearningTraining (int index)
	{
        DoRegularTraining(TutorialStep.StepType.doEnemyLearningTraining);
		trainingReps = 1;
		enemyController.Idle();
        // The single rep comes from enemyOnBecameDefensive after 1 second or from
        // enemyOnDetectedPattern after 2 seconds, whichever reaches the target first.
        enemyController.BeginAttack();
		enemyController.canCounterAttack = true;
        UpdateReps();
    }
	
	public virtual void doJabInterruptTraining (int index)
	{
        DoRegularTraining(TutorialStep.StepType.doJabInterruptTraining);
    }
	
	public virtual void doLeadHandTraining (int index)
	{
		DoRegularTraining(TutorialStep.StepType.doLeadHandTraining);
    }
	
	public virtual void doBlockTraining (int index)
	{
        DoRegularTraining(TutorialStep.StepType.doBlockTraining);
        enemyController.Idle();
        // Left jabs every 2 seconds. Each block shock counts through playerOnBlockShock.
        InvokeRepeating("PerformEnemyJab",2.0f,2.0f);
    }
	
	public virtual void doGuardMeterTraining (int index)
	{
        DoRegularTraining(TutorialStep.StepType.doGuardMeterTraining);
		enemyController.Idle();
    }
	
	public virtual void doDodgeTraining (int index)
	{
        DoRegularTraining(TutorialStep.StepType.doDodgeTraining);
		enemyController.Idle();
        // Right hooks every 2 seconds. Each successful dodge counts through playerOnDodgeSuccess.
        InvokeRepeating("PerformEnemyHook",2.0f,2.0f);
    }
	
	public virtual void doCounterPunchTraining (int index)
	{
        DoRegularTraining(TutorialStep.StepType.doCounterPunchTraining);
        // Only the cue repeats. enemyOnHookCueFinished then throws the hook, and a counter counts
        // through enemyOnGotCountered.
        InvokeRepeating("PerformEnemyHookCue",2.0f,2.0f);
    }
	
	public virtual void doCounterPunchDefenseTraining (int index)
	{
        DoRegularTraining(TutorialStep.StepType.doCounterPunchDefenseTraining);
        enemyController.Idle();
		// No attacks are scheduled here. The enemy's counterattacks give the block shocks that
		// count as reps.
		enemyController.canCounterAttack = true;
    }
	
	public virtual void doStaggerTraining (int index)
	{
        DoRegularTraining(TutorialStep.StepType.doStaggerTraining);
        trainingReps = 1;
        enemyController.Idle();
        UpdateReps();
    }
	
	public virtual void UpdateReps()
	{
		// Builds text such as "Repeat 1/3 times" from the counter and the target.
		repsLabel.text = "Repeat " + trainingCounter + "/" + trainingReps + " times";
	}
	
	/// <summary>
	/// Each qualifying event adds one rep. Only the rep that reaches the target finishes the step;
	/// a later one before the next exercise is counted but does not advance again.
	/// </summary>
	public virtual IEnumerator didRep()
	{
		trainingCounter++;
        NGUITools.PlaySound(exerciseSound);
        UpdateReps();
		
		// Uses equality rather than greater-or-equal, so with a target of 3 a fourth rep makes the
		// counter 4 and does not advance the step again.
		if(trainingCounter == trainingReps)
		{
            enemyController.canCounterAttack = false;
			playerController.DisableAllControls();
			// With no arguments, CancelInvoke stops every repeating enemy attack that this
			// component scheduled.
			CancelInvoke();
            // Scaled time is 1 during an exercise, so this pause lasts 1.5 seconds.
            yield return new WaitForSeconds(1.5f);

            step++;

            readyForNewTouches = false;
            
            // A step index past the last step ends the training instead of showing a message.
            if (step < trainingSteps.Length)
                StartCoroutine(showMessage(step));
            else
                StartCoroutine(EndTraining());
		}
	}

	public virtual void enemyOnAttackDone (string data)
	{
		// Returns the enemy to idle after each attack.
		enemyController.Idle();
	}
	
	public virtual void enemyOnGotHit (string data)
	{
		// For doJabTraining, doHookTraining and doUppercutTraining steps, a hit counts only when it
		// is the matching punch on either side. In a doGuardMeterTraining step, any hit counts.
		if((currentTraining == TutorialStep.StepType.doJabTraining && (data == GLO.ATTACK_JAB_LEFT.ToString() || data == GLO.ATTACK_JAB_RIGHT.ToString())) || 
		   (currentTraining == TutorialStep.StepType.doHookTraining && (data == GLO.ATTACK_HOOK_LEFT.ToString() || data == GLO.ATTACK_HOOK_RIGHT.ToString())) ||
		   (currentTraining == TutorialStep.StepType.doUppercutTraining && (data == GLO.ATTACK_UPPERCUT_LEFT.ToString() || data == GLO.ATTACK_UPPERCUT_RIGHT.ToString())) ||
            currentTraining == TutorialStep.StepType.doGuardMeterTraining)
		{
			// Starts a new coroutine for each hit, so hits that come close together each add their
			// own rep.
			StartCoroutine(didRep());
		}
	}
    
    public virtual void enemyOnStaggered()
    {
        // A stagger counts as a rep only in the stagger exercise.
        if (currentTraining == TutorialStep.StepType.doStaggerTraining)
            StartCoroutine(didRep());
    }
	
	public virtual void enemyOnGotCountered (string data)
	{
        Debug.Log("Enemy got countered");
		// A counter counts as a rep only in the counter punch exercise.
		if(currentTraining == TutorialStep.StepType.doCounterPunchTraining)
		{
			StartCoroutine(didRep());
		}
	}
	
	public virtual void enemyOnDamageDone (string data)
	{
		enemyController.Idle();
	}

    public virtual void PerformEnemyJab()
    {
        // Called by name through InvokeRepeating. The enemy jabs from the left side.
        enemyController.StartCoroutine(enemyController.Jab(GLO.SIDE_LEFT));
    }

    public virtual void PerformEnemyHook()
    {
        enemyController.StartCoroutine(enemyController.Hook(GLO.SIDE_RIGHT));
    }

    public virtual void PerformEnemyHookCue()
    {
        // Starts only the hook cue. enemyOnHookCueFinished then throws the hook.
        enemyController.CueForHook(GLO.SIDE_RIGHT);
    }

    public virtual void PerformEnemySpecial()
    {
        enemyController.StartCoroutine(enemyController.SpecialAttack());
    }
	
	public virtual void enemyOnJabCueFinished (string data)
	{
	}
	
	public virtual void enemyOnJabFinished (string data)
	{
        enemyController.Idle();
    }
	
	public virtual IEnumerator enemyOnBecameDefensive ()
	{
		// Counts the rep after a delay: 2 seconds in the defensive exercise and 1 second in the
		// learning exercise.
		if(currentTraining == TutorialStep.StepType.doEnemyDefensiveTraining)
		{
			yield return new WaitForSeconds(2.0f);
			StartCoroutine(didRep());
		}
		else if(currentTraining == TutorialStep.StepType.doEnemyLearningTraining)
		{
			yield return new WaitForSeconds(1.0f);
			StartCoroutine(didRep());
		}
	}
	
	public virtual IEnumerator enemyOnDetectedPattern ()
	{
		// A detected pattern counts only in the learning exercise, after a 2-second wait.
		if(currentTraining == TutorialStep.StepType.doEnemyLearningTraining)
		{
			yield return new WaitForSeconds(2.0f);
			StartCoroutine(didRep());
		}
	}
	
	public virtual void enemyOnHookCueFinished (string data)
	{
		// Follows every finished hook cue with a right hook.
		enemyController.StartCoroutine(enemyController.Hook(GLO.SIDE_RIGHT));
	}
	
	public virtual void playerOnGotHitDone (string data)
	{
	}

	public virtual void playerOnHitRange ()
	{
		// Being in range counts as a rep only in the range exercise.
		if(currentTraining == TutorialStep.StepType.doRangeTraining)
			StartCoroutine(didRep());
	}
	
	public virtual void playerOnBlockBroken ()
	{
		// A broken block counts only in the heavy attack exercise.
		if(currentTraining == TutorialStep.StepType.doHeavyBreaksBlockTraining)
			StartCoroutine(didRep());
	}
	
	public virtual void playerOnAttackDone (string data)
	{
	}
	
	public virtual IEnumerator playerOnFire ()
	{
		if(currentTraining == TutorialStep.StepType.doOnFireTraining)
		{
			// Stops only the scheduled jabs, then waits 4 seconds before counting the single rep.
			CancelInvoke("PerformEnemyJab");
			yield return new WaitForSeconds(4.0f);
			StartCoroutine(didRep());
		}
	}
	
	public virtual IEnumerator playerOnUseSpecial (string data)
	{
		// Advances to the next message whatever the current exercise is, without counting reps or
		// checking the step's type.
		playerController.DisableAllControls();
        yield return new WaitForSeconds(2.0f);
        step++;
        StartCoroutine(showMessage(step));
	}
	
	public virtual void playerOnBlockShock (string data)
	{
		// A block shock counts in the block, counter punch defense and block across range
		// exercises.
		if(currentTraining == TutorialStep.StepType.doBlockTraining ||
           currentTraining == TutorialStep.StepType.doCounterPunchDefenseTraining ||
           currentTraining == TutorialStep.StepType.doBlockAcrossRangeTraining)
			StartCoroutine(didRep());
	}
	
	public virtual void playerOnBlockShockDone (string data)
	{
	}
	
	public virtual void playerOnDodgeIn (string data)
	{
	}
	
	public virtual void playerOnStoppedPanting ()
	{
		// Recovering from panting counts only in the fatigue exercise.
		if(currentTraining == TutorialStep.StepType.doFatigueTraining)
			StartCoroutine(didRep());
	}
	
	public virtual void playerOnDodgeSuccess (int attack)
	{
		// A successful dodge counts only in the dodge exercise.
		if(currentTraining == TutorialStep.StepType.doDodgeTraining)
			StartCoroutine(didRep());
	}
	
	public virtual void playerOnComboHitSuccess (int comboHits)
	{
		// The combo list must hold exactly two attacks: a jab on either side followed by a hook on
		// either side.
		if(currentTraining == TutorialStep.StepType.doJabHookComboTraining )
		{
			// Ensure the player performed a Jab->Hook combo
			if(gameState.playerComboList.Count == 2)
				if(gameState.playerComboList[0] == GLO.ATTACK_JAB_LEFT || gameState.playerComboList[0] == GLO.ATTACK_JAB_RIGHT)
					if(gameState.playerComboList[1] == GLO.ATTACK_HOOK_LEFT || gameState.playerComboList[1] == GLO.ATTACK_HOOK_RIGHT)
						StartCoroutine(didRep());
		}
		
		if(currentTraining == TutorialStep.StepType.doOneTwoComboTraining)
		{
			// Ensure the two jabs are left then right
			if(gameState.playerComboList.Count == 2)
				if((gameState.playerComboList[0] == GLO.ATTACK_JAB_LEFT && gameState.playerComboList[1] == GLO.ATTACK_JAB_RIGHT) || 
					(gameState.playerComboList[1] == GLO.ATTACK_JAB_LEFT && gameState.playerComboList[0] == GLO.ATTACK_JAB_RIGHT))
					StartCoroutine(didRep());
		}
		
		if(currentTraining == TutorialStep.StepType.doFastJabTraining)
		{
			// Ensure the player performed a 5 jab combo
			if(gameState.playerComboList.Count == 5)
			{
				// All five attacks must be jabs, on either side. For example, four jabs and a hook
				// return without adding a rep.
				for(int i = 0; i < 5; i++)
				{
					if(gameState.playerComboList[i] != GLO.ATTACK_JAB_LEFT && gameState.playerComboList[i] != GLO.ATTACK_JAB_RIGHT)
						return; // no reps
				}
				
				StartCoroutine(didRep());
			}
		}
	}
	
    public virtual void Main()
    {
        // Fight specific functions go here
    }
}
