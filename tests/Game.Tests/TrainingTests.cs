/*
 * Checks training lessons started from scene select. A lesson counts its reps and returns to scene
 * select, the OnFire bar appears in lesson 4 but not in lesson 3, and every step of the ten
 * desktop sequences names a TrainingAI method that takes one int.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J15: the training menu, a lesson and its steps.</summary>
public class TrainingTests : HostTest
{
	[Fact]
	public void ALessonFromTheMenuCountsTheRepsAndEndsInSceneSelect()
	{
		MakeSave(0, 0);
		GameHost host = NewHost(GLO.sceneSelectLevel, "wait:0.2", "key:down", "key:return");
		Assert.Contains("Lesson1: ???", GameHost.Labels());
		host.Step("key:return");
		host.Step("wait:2");
		Assert.Equal(GLO.tutorialLevel, host.Scene);
		Assert.Contains(GameHost.Labels(), l => l.StartsWith("CoachText: Welcome to the gym"));
		// Time scale is 0 while the coach's welcome is shown, and return then starts the drill.
		Assert.Equal(0f, Time.timeScale);

		host.Step("key:return");
		host.Step("wait:1");
		Assert.Contains("repsLabel: Repeat 0/3 times", GameHost.Labels());
		// z is pressed up to 10 times, half a second apart, until three reps are counted.
		Until(host, () => GameHost.Labels().Contains("repsLabel: Repeat 3/3 times"), 10, "key:z", "wait:0.5");
		host.Step("wait:2");
		Assert.Contains(GameHost.Labels(), l => l.StartsWith("CoachText: Nice jabs!"));
		host.Step("key:return");
		host.Step("wait:3");
		Assert.Equal(GLO.sceneSelectLevel, host.Scene);
		Assert.Equal(GameType.Career, GameSession.fightType);
		Assert.Equal("Pig", GameSession.nextOpponentName);
	}

	[Fact]
	public void TheOnFireBarStaysOnlyInTheOnFireLesson()
	{
		foreach (int lesson in new[] { 4, 3 })
		{
			MakeSave(9, 0);
			GameHost host = NewHost(GLO.sceneSelectLevel, "wait:0.2", "click:Training", "click:" + lesson, "wait:2");
			Assert.Equal(GLO.tutorialLevel, host.Scene);
			Assert.Equal(lesson == 4, GameObject.Find("OnFireBar") != null);
		}
		Assert.Equal(TutorialStep.StepType.doOnFireTraining, Resources.Load<TutorialSequence>("TutorialSequences/TutorialSequence-Desktop-4").steps[1].type);
	}

	[Fact]
	public void EverySequenceStepDispatchesToATrainingMethod()
	{
		for (int i = 0; i <= 9; i++)
		{
			TutorialSequence sequence = Resources.Load<TutorialSequence>("TutorialSequences/TutorialSequence-Desktop-" + i);
			foreach (TutorialStep step in sequence.steps)
				Assert.NotNull(typeof(TrainingAI).GetMethod(step.type.ToString(), new[] { typeof(int) }));
		}
	}
}
