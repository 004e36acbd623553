/*
 * Tests that drive whole matches through the host's scenes and check its printed output, then set
 * positions, scores and ball states directly to test single rules. Each Run replaces the host and
 * resets the statics, so the InPlayManager is looked up again after every Run. Then continues the
 * same match, and the tests read state after each call. Some tests change the culture or saved
 * abilities first and check what the next match loads.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The single match, difficulty and abilities, ads and Android events through the host's scenes, then the rules the match rests on.
public class MatchTests
{
	/// <summary>
	/// The getter runs on every read because each Run makes a new manager.
	/// </summary>
	static InPlayManager inPlay { get { return InPlayManager.Instnace; } }

	[Fact]
	public void SingleMatch_PlaysToTheResult_AndSavesTheCoins()
	{
		string save = TestHost.NewSaveFolder();
		// Opens a single match on Easy with one quarter and starts it; the two added commands let
		// it load and print the screen.
		List<string> commands = new List<string>(TestHost.SingleMatch("ButtonDelegate_Easy", "ButtonDelegate_Quater 1"));
		commands.Add("wait 1");
		commands.Add("show");
		string output = TestHost.Run(save, commands.ToArray());
		// the AI's first pass reaches its receiver
		for (int i = 0; i < 300 && !output.Contains("pass: North_"); i++) output += TestHost.Then("wait 0.1");
		// The regex captures the name after the arrow; with no match the value is empty and the
		// next assertion fails.
		string receiver = Regex.Match(output, "pass: North_\\w+ -> (\\w+)").Groups[1].Value;
		output += TestHost.Then("wait 1");
		Assert.Equal(receiver, inPlay.north.ballOwner?.name);
		// the user's part is only to pass the ball in at his team's throw-ins (A)
		for (int i = 0; i < 80; i++)
		{
			output += TestHost.Then("wait 1");
			// && binds tighter than ||, so A is pressed at a south throw-in or when the ball is
			// out of play with south holding it.
			if (inPlay.ball.state == StateDictionary.BallState.THROW_IN_SOUTH || inPlay.ball.state == StateDictionary.BallState.OUT_OF_PLAY && inPlay.south.havingBall) output += TestHost.Then("key down A", "key up A");
		}
		output += TestHost.Then("wait 5", "show");

		Assert.Contains("start_Quater1: sprite txt_start_quater1", output);
		Assert.Contains("label_Quater: \"1\"", output);
		Assert.Contains("label_TimeLeft: \"0\"", output);
		Assert.Contains("pass: North_", output);
		Assert.Contains("pass: South_", output);
		Assert.Contains("offense time over", output);
		// The first digit must be 1 to 9, so blue scored at least one point.
		Assert.Matches("label_BlueScore: \"[1-9]", output);
		Assert.Matches("sprite_(Win|Lose|Draw): sprite", output);
		Assert.Contains("label_TotalReward: \"+200\"", output);
		// interstitials at start and end, commentary to the Android activity
		Assert.Equal(2, Regex.Matches(output, "ads: interstitial .* shown").Count);
		Assert.Contains("android: StartText()", output);

		// A new Run on the same save folder shows the 200 coins were written to disk.
		Assert.Contains("label_Coin: \"200\"", TestHost.Run(save, "wait 1", "show"));
	}

	[Fact]
	public void Difficulty_AppliesTheTableRoundToTheAITeam_AndAbilitiesToTheUserTeam()
	{
		string save = TestHost.NewSaveFolder();
		TestHost.Run(save, "wait 1");
		// The level is saved before the match because the next Run resets the statics and reloads
		// the data from the save.
		Account_Manager.instance.gameData.abilitySet.guard.reboundLevel = 2;
		Account_Manager.instance.SaveGameData();
		TestHost.Run(save, TestHost.SingleMatch("ButtonDelegate_Normal"));

		Assert.Equal(15, inPlay.difficultTable.roundArray.Length);
		Assert.Equal(17.5f, inPlay.north.guard.aiDifficultData.shootIgnoreProbability, 3);
		Assert.Equal(0f, inPlay.south.guard.aiDifficultData.shootIgnoreProbability, 3);
		// The expected user range is 1 + 1.2 × level, here 1 + 1.2 × 2 = 3.4.
		Assert.Equal(1f + 1.2f * 2, inPlay.south.guard.reboundUserRange, 3);
		// the round's block range scales the AI's block collider, and outlasts the model swap
		Assert.Equal(1.05f, inPlay.north.guard.GetComponentInChildren<BoxCollider>().size.x, 3);
		// on a machine whose decimals take a comma the table reads the same
		CultureInfo culture = CultureInfo.CurrentCulture;
		// German formatting writes decimals with a comma; the finally restores the culture for
		// later tests.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try { TestHost.Run(save, TestHost.SingleMatch("ButtonDelegate_Hard")); }
		finally { CultureInfo.CurrentCulture = culture; }
		Assert.Equal(1.3f, inPlay.north.guard.GetComponentInChildren<BoxCollider>().size.x, 3);
	}

	[Fact]
	public void LeagueSelectTutorial_PlacesThePlayers_AndBackReturnsToTheLeagueSelect()
	{
		TestHost.Run(TestHost.NewSaveFolder(), "wait 2", "click UI_Lobby.ButtonDelegate_Play", "click UI_Lobby.ButtonDelegate_CareerPlay",
			"click UI_MyTeamSelect.ButtonDelegate_Red", "click UI_LeagueSelect.ButtonDelegate_Myteam");
		Assert.Equal(new Vector3(-3f, 0f, 10f), inPlay.south.forward.transform.position);
		Assert.Contains("sprite_League: sprite village_league", TestHost.Then("click UI_Tutorial.ButtonDelegate_Back", "show"));
	}

	[Theory]
	[InlineData(6.75f, 2)]
	[InlineData(7.0f, 3)]
	public void Shot_CountsTwoOrThreePointsByDistance(float distance, int points)
	{
		TestHost.Run(TestHost.NewSaveFolder(), "wait 1");
		Vector3 goal = inPlay.northGoal.transform.position;
		// The shot starts on the floor (y = 0) at the goal's x, distance short of it on z, so 2
		// and 3 points split between 6.75 and 7.0.
		inPlay.ball.Set_ShootPosInfo(goal - new Vector3(0f, goal.y, distance), goal, inPlay.south.guard);
		Assert.Equal(points, inPlay.ball.Get_ShootScore());
	}

	// The lobby's court: the AI waits for the match, so the rules can be driven by hand.
	static void GiveBall(PlayerInfo player, float z)
	{
		// The ball state is set to BELONG_TO_NORTH whatever team the player is on, and the timer
		// is switched on so clock rules run.
		player.movingControl.SetPosition(new Vector3(0f, 0f, z));
		player.team.HaveBall(player);
		inPlay.ball.state = StateDictionary.BallState.BELONG_TO_NORTH;
		inPlay.enableGameTimer = true;
	}

	[Fact]
	public void OffenseClock_GivesTheBallToTheOtherTeamAfter15Seconds()
	{
		TestHost.Run(TestHost.NewSaveFolder(), "wait 1");
		GiveBall(inPlay.north.guard, 5f);
		inPlay.gameRule.GameRule_OffenseSecond(inPlay.north);
		// After 14 s the offense clock hasn't expired; after 16 s in all it has and south throws
		// in.
		TestHost.Then("wait 14");
		Assert.Equal(StateDictionary.BallState.BELONG_TO_NORTH, inPlay.ball.state);
		TestHost.Then("wait 2");
		Assert.Equal(StateDictionary.BallState.THROW_IN_SOUTH, inPlay.ball.state);
		Assert.Equal(StateDictionary.TeamActionState.DEFENSE, inPlay.north.actionState);
		Assert.Null(inPlay.north.ballOwner);
	}

	[Fact]
	public void HalfCourt_GoingBackOverTheCentreLineLosesTheBall()
	{
		TestHost.Run(TestHost.NewSaveFolder(), "wait 1");
		// the north team attacks the south goal at -z
		GiveBall(inPlay.north.guard, 2f);
		// Moving from z = 2 to z = 1 stays on the same side of the centre line, so no violation
		// yet.
		inPlay.gameRule.GameRule_HalfCourtViolation(inPlay.north);
		inPlay.north.guard.movingControl.SetPosition(new Vector3(0f, 0f, 1f));
		inPlay.gameRule.GameRule_HalfCourtViolation(inPlay.north);
		Assert.False(inPlay.gameRule.curHalfCourtViolation);

		// Reaching -2 puts the guard in the front court, so going back to 1 is the violation.
		inPlay.north.guard.movingControl.SetPosition(new Vector3(0f, 0f, -2f));
		inPlay.gameRule.GameRule_HalfCourtViolation(inPlay.north);
		inPlay.north.guard.movingControl.SetPosition(new Vector3(0f, 0f, 1f));
		inPlay.gameRule.GameRule_HalfCourtViolation(inPlay.north);
		Assert.True(inPlay.gameRule.curHalfCourtViolation);
		Assert.Equal(StateDictionary.BallState.THROW_IN_SOUTH, inPlay.ball.state);
	}

	[Fact]
	public void Quarters_TheOtherTeamThrowsInAndEndsChange()
	{
		TestHost.Run(TestHost.NewSaveFolder(), TestHost.SingleMatch());
		TestHost.Then("wait 1");
		// North got the jump ball, so south throws in at the next quarter.
		inPlay.gameRule.Set_JumpBallTeam(StateDictionary.TeamID.NORTH_TEAM);
		inPlay.gameRule.Quater_End();
		inPlay.gameRule.Quater_Start();
		Assert.Equal(StateDictionary.TeamActionState.OFFENSE, inPlay.south.actionState);
		Assert.Equal(StateDictionary.TeamActionState.DEFENSE, inPlay.north.actionState);
		Assert.Equal(StateDictionary.BallState.OUT_OF_PLAY, inPlay.ball.state);
		Assert.True(inPlay.north.player[0].backCourtSign);

		inPlay.northGoal.score = 5;
		Transform southAttacks = inPlay.south.enemyGoal;
		// The goal's score moves with the court change: 5 from northGoal ends up in southGoal.
		inPlay.Court_Change();
		Assert.Equal(5, inPlay.southGoal.score);
		Assert.NotSame(southAttacks, inPlay.south.enemyGoal);
	}

	[Fact]
	public void Reward_GrowsWithDifficultyAndQuarters()
	{
		TestHost.Run(TestHost.NewSaveFolder(), TestHost.SingleMatch("ButtonDelegate_Hard", "ButtonDelegate_Quater 2"));
		TestHost.Then("wait 1");
		inPlay.GameFinish();
		// Hard with two quarters pays a basic 1,600, printed with a thousands comma.
		Assert.Contains("label_BasicReward: \"+1,600\"", TestHost.Then("wait 6", "show"));
	}
}
