using System;
using UnityEngine;
using Xunit;
using StateDictionary;

// Playing as the user, the booster and pause through the host's scenes: the user plays the south team. Then the rules they rest on.
public class InputTests
{
	static InPlayManager inPlay { get { return InPlayManager.Instnace; } }
	static PlayerInfo user { get { return inPlay.south.userPlayer; } }

	// runs frames until the condition holds (at most max seconds); what they printed
	static string Until(Func<bool> condition, float max)
	{
		string output = "";
		// Checks the condition before each 0.1 s step and stops as soon as it holds, so about max
		// / 0.1 steps at most (30 for 3 s). It gives "" if the condition already held.
		for (float t = 0f; t < max && !condition(); t += 0.1f) output += TestHost.Then("wait 0.1");
		return output;
	}

	/// <summary>
	/// The null check comes first because userPlayer can be null before the match has set it.
	/// </summary>
	static bool UserHasTheBall() { return user != null && user.havingBall && inPlay.ball.state == BallState.BELONG_TO_SOUTH; }

	// a single match on seed 1, until the user's team has the ball in play (a loose ball at about 7 s)
	static string MatchWithTheBall()
	{
		string output = TestHost.Run(TestHost.NewSaveFolder(), TestHost.SingleMatch());
		output += Until(UserHasTheBall, 30f);
		// Until returns quietly on a timeout, so the match must be checked here.
		Assert.True(UserHasTheBall());
		return output + TestHost.Then("wait 0.5");
	}

	[Fact]
	public void Keyboard_AndPad_MoveThePlayer_AndPassToTheLabelledMates()
	{
		TestHost.Run(TestHost.NewSaveFolder(), TestHost.SingleMatch());
		TestHost.Then("wait 3");
		// the south side: right on the keyboard or the pad is +x, up is +z
		Vector3 from = user.transform.position;
		// The axis goes back to 0 and one more step runs, so the move has ended before the
		// position is read.
		TestHost.Then("axis Horizontal 1", "wait 0.4", "axis Horizontal 0", "wait 0.1");
		Assert.True(user.transform.position.x - from.x > 1f);
		from = user.transform.position;
		TestHost.Then("touch down 200 160", "click UI_JoyStick.Pad_OnPress", "touch move 200 230", "click UI_JoyStick.Pad_OnDrag", "wait 0.4");
		Assert.True(user.transform.position.z - from.z > 1f);
		// The drag is 70 px (160 to 230), but the handle stops at 50, so its travel is capped.
		Assert.Equal(new Vector3(0f, 50f, 0f), inPlay.gameLogic.uiJoystick.handle.localPosition);
		TestHost.Then("touch up 200 230", "click UI_JoyStick.Pad_OnRelese");
		from = user.transform.position;
		TestHost.Then("wait 0.3");
		// After the release the player stops, moving less than 0.1 m in 0.3 s.
		Assert.True((user.transform.position - from).magnitude < 0.1f);

		// offense: S passes to the mate labelled B, the passer takes his label
		MatchWithTheBall();
		PlayerInfo passer = user, mateA = inPlay.south.receivePlayer_A, mateB = inPlay.south.receivePlayer_B;
		Assert.Contains("uf_B: \"B\"", TestHost.Then("show"));
		Assert.Contains("pass: " + passer.name + " -> " + mateB.name, TestHost.Then("key down S", "key up S", "wait 1"));
		Until(() => user == mateB && user.havingBall, 3f);
		Assert.Same(mateB, user);
		Assert.Same(mateA, inPlay.south.receivePlayer_A);
		// The labels swap: the passer now carries B, and the mate labelled A keeps his label.
		Assert.Same(passer, inPlay.south.receivePlayer_B);
		// The B label follows the new B's head bone.
		Assert.Same(passer.headBone, UI_InGame.instance.uf_B.followTrans);
		// the pad's A button passes to the mate labelled A
		TestHost.Then("wait 0.5");
		Assert.Contains("pass: " + mateB.name + " -> " + mateA.name, TestHost.Then("click UI_JoyStick.ButtonDelegate_Abutton", "wait 1"));
	}

	[Fact]
	public void Arrow_ShowsTheWayToTheUserOffScreen()
	{
		TestHost.Run(TestHost.NewSaveFolder(), TestHost.SingleMatch());
		TestHost.Then("wait 3");
		user.movingControl.SetPosition(new Vector3(-9f, 0f, -14f));
		// The 0.1 s step lets the arrow update before "show" reads it.
		Assert.Contains("arrowToPlayer: sprite arrow", TestHost.Then("wait 0.1", "show"));
		user.movingControl.SetPosition(new Vector3(0f, 0f, -2f));
		Assert.DoesNotContain("arrowToPlayer", TestHost.Then("wait 0.1", "show"));
	}

	// the user with the ball 5 m in front of the goal he attacks, the defenders far away
	static void AtShootingSpot()
	{
		MatchWithTheBall();
		Vector3 goal = inPlay.south.enemyGoal.position;
		// Gives +1 or -1, pointing from the goal towards the centre. With goal.z = 14 it is -1 and
		// the user stands at z 9.
		float toCentre = -Mathf.Sign(goal.z);
		user.movingControl.SetPosition(new Vector3(0f, 0f, goal.z + toCentre * 5f));
		user.transform.LookAt(new Vector3(0f, 0f, goal.z));
		// The three defenders stand at x -2, 0 and 2, 12 m out from the goal and so 7 m behind the
		// user.
		for (int i = 0; i < 3; i++) inPlay.north.player[i].movingControl.SetPosition(new Vector3(i * 2f - 2f, 0f, goal.z + toCentre * 12f));
	}

	[Fact]
	public void Keyboard_DShoots_WithTheTimingText_AndATapFakes()
	{
		AtShootingSpot();
		// Down and up in one step is a tap, so the user fakes and keeps the ball.
		TestHost.Then("key down D", "key up D");
		Assert.Equal(StateDictionary.AIState.AISTATE_SHOOT, user.aiSystem.currentState.stateEnum);
		TestHost.Then("wait 0.2");
		Assert.True(user.animationControl.IsCurState(PlayerAnimationState.Shoot_Fake));
		Assert.True(user.havingBall);
		// D again leaves the fake for the shot, released on time
		string output = TestHost.Then("key down D", "wait 0.44", "key up D", "wait 0.3", "show");
		Assert.Equal(BallState.SHOOTING_BALL, inPlay.ball.state);
		Assert.Contains("label_ShootTiming: \"Good\"", output);
	}

	[Fact]
	public void Defense_ASwitchesToTheMateNearestTheBall_SSteals_DJumps()
	{
		TestHost.Run(TestHost.NewSaveFolder(), TestHost.SingleMatch());
		TestHost.Then("wait 3.5");
		Assert.Equal(TeamActionState.DEFENSE, inPlay.south.actionState);
		// the centre at the jump ball steals from the north centre
		Assert.Contains("steal: South_CENTER -> North_CENTER", TestHost.Then("key down S", "key up S", "wait 0.5"));
		Until(() => inPlay.ball.state == BallState.FREE, 5f);
		// If the user is already the nearest, A switches to his nearest team mate instead.
		PlayerInfo nearest = inPlay.south.closestToTheBall != user ? inPlay.south.closestToTheBall : user.nearestTeamMate;
		Assert.Contains("android: DefenseSwitch(SOUTH_TEAM, " + nearest.playerPosition + ")", TestHost.Then("click UI_JoyStick.ButtonDelegate_Abutton"));
		Assert.Same(nearest, user);
		TestHost.Then("key down D", "key up D");
		Assert.Equal(StateDictionary.AIState.AISTATE_TRYAIRGRAB, user.aiSystem.currentState.stateEnum);
	}

	[Fact]
	public void Booster_SpeedsTheTeamUpWithTheGhostEffect_WhileTheGaugeLasts_ThenRefills()
	{
		TestHost.Run(TestHost.NewSaveFolder(), TestHost.SingleMatch());
		TestHost.Then("wait 5");
		UI_JoyStick pad = inPlay.gameLogic.uiJoystick;
		Assert.Contains("sprite_BoosterGage: sprite  fill 0.3", TestHost.Then("show"));
		float speed = inPlay.south.guard.movingControl.forwardSpeed, gauge = pad.boosterGage;
		TestHost.Then("click UI_JoyStick.ButtonDelegate_DbuttonPress", "wait 0.2");
		// The comparison is to 3 decimal places.
		Assert.Equal(speed * 1.5f, inPlay.south.guard.movingControl.forwardSpeed, 3);
		Assert.True(inPlay.south.guard.GetComponentInChildren<BoosterEffect>().enabled);
		// The ghost is a copy of the model, named with Instantiate's "(Clone)" suffix.
		Assert.NotNull(GameObject.Find(inPlay.south.guard.animationControl.name + "(Clone)"));
		Assert.True(pad.boosterGage < gauge);
		// the gauge runs out: the speed and the effect go
		TestHost.Then("wait " + (gauge / 0.5f).ToString(System.Globalization.CultureInfo.InvariantCulture));
		Assert.Equal(speed, inPlay.south.guard.movingControl.forwardSpeed, 3);
		Assert.False(inPlay.south.guard.GetComponentInChildren<BoosterEffect>().enabled);
		// the gauge is out: pressing again does nothing
		TestHost.Then("click UI_JoyStick.ButtonDelegate_DbuttonPress");
		Assert.Equal(speed, inPlay.south.guard.movingControl.forwardSpeed, 3);
		TestHost.Then("click UI_JoyStick.ButtonDelegate_DbuttonRelese", "wait 2");
		Assert.Contains("sprite_BoosterGage: sprite  fill 0.2", TestHost.Then("show"));
		// the ghosts left the team whole: the user still passes
		Until(UserHasTheBall, 30f);
		Assert.Contains("pass: " + user.name, TestHost.Then("wait 0.5", "key down A", "key up A", "wait 1"));
	}

	[Fact]
	public void Pause_StopsTime_ResumeRestartLobby_AndroidPause_EscapeExitPopup()
	{
		TestHost.Run(TestHost.NewSaveFolder(), TestHost.SingleMatch());
		TestHost.Then("wait 5");
		Assert.Contains("label_TimeRight: \"59\"", TestHost.Then("show"));
		// The 3 s spent paused must not move the clock from 59.
		string paused = TestHost.Then("click UI_InGame.ButtonDelegate_Pause", "wait 3", "show");
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("label_Pause: \"PAUSE\"", paused);
		Assert.Contains("label_TimeRight: \"59\"", paused);
		// Two seconds after the resume the clock shows 57.
		Assert.Contains("label_TimeRight: \"57\"", TestHost.Then("click UI_InGame.ButtonDelegate_PauseResume", "wait 2", "show"));
		Assert.Equal(1f, Time.timeScale);

		// a second Android pause over the popup does nothing: resume runs the clock again
		TestHost.Then("click AndroidManager.ButtonPause_FromAndroid", "click AndroidManager.ButtonPause_FromAndroid", "click UI_InGame.ButtonDelegate_PauseResume");
		Assert.Equal(1f, Time.timeScale);
		TestHost.Then("click AndroidManager.ButtonPause_FromAndroid");
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("label_Exit: \"EXIT?\"", TestHost.Then("key down Escape", "key up Escape", "show"));
		// restart: straight into a new match
		TestHost.Then("click UI_InGame.ButtonDelegate_PauseRestart", "wait 3");
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("label_TimeRight: \"00\"", TestHost.Then("show"));
		Assert.True(inPlay.south.isUserTeam);
		// lobby
		Assert.Contains("Label_Play", TestHost.Then("wait 3", "click UI_InGame.ButtonDelegate_Pause", "click UI_InGame.ButtonDelegate_PauseLobby", "wait 1", "show"));
		Assert.DoesNotContain("label_TimeRight", TestHost.Then("show"));
	}

	// ---------- the rules ----------

	// released with the shoot clip's release (0.45 s after D) is good, much earlier too fast, later too late
	[Theory]
	[InlineData(0.06f, "Too Fast")]
	[InlineData(0.7f, "Too Late")]
	public void ShotTiming_Window(float hold, string text)
	{
		AtShootingSpot();
		// The 0.8 s wait lets the release be judged before "show".
		string output = TestHost.Then("key down D", "wait " + hold.ToString(System.Globalization.CultureInfo.InvariantCulture), "key up D", "wait 0.8", "show");
		Assert.Contains("label_ShootTiming: \"" + text + "\"", output);
	}

	// a north player dribbles after the jump ball; the user 0.8 m from him, facing him or not
	static void BeforeTheBallOwner(bool facing)
	{
		TestHost.Run(TestHost.NewSaveFolder(), TestHost.SingleMatch());
		Until(() => inPlay.north.ballOwner != null && inPlay.ball.state == BallState.BELONG_TO_NORTH, 10f);
		inPlay.north.ballOwner.havingBallBonus = 0f;	// no longer just caught, and keeps the ball
		inPlay.north.ballOwner.aiDifficultData.passIgnoreProbability = 100f;
		Vector3 owner = inPlay.north.ballOwner.transform.position;
		user.movingControl.SetPosition(owner - new Vector3(0f, 0f, 0.8f));
		// When not facing, the target is 1.6 m behind the owner, which is 0.8 m behind the user,
		// so he looks away from the owner.
		user.transform.LookAt(owner + new Vector3(0f, 0f, facing ? 0f : -1.6f));
		// At 100 only the facing rule decides the steal.
		user.stealUserSuccessProbability = 100f;
	}

	[Theory]
	[InlineData(true, " success")]
	[InlineData(false, " fail")]
	public void Steal_SucceedsOnlyFacingTheBallOwner(bool facing, string result)
	{
		BeforeTheBallOwner(facing);
		string owner = inPlay.north.ballOwner.name;
		Assert.Contains("steal: " + user.name + " -> " + owner + result, TestHost.Then("key down S", "key up S", "wait 0.5"));
	}

	[Fact]
	public void Steal_WaitsForItsCoolTime()
	{
		BeforeTheBallOwner(false);
		TestHost.Then("key down S", "key up S", "wait 0.7");
		Assert.NotEqual(StateDictionary.AIState.AISTATE_STEAL, user.aiSystem.currentState.stateEnum);
		// At 0.7 s after the first steal a new one is refused, and at 1.0 s it is taken, so the
		// cool time ends somewhere in between.
		TestHost.Then("key down S", "key up S");
		Assert.NotEqual(StateDictionary.AIState.AISTATE_STEAL, user.aiSystem.currentState.stateEnum);
		TestHost.Then("wait 0.3", "key down S", "key up S");
		Assert.Equal(StateDictionary.AIState.AISTATE_STEAL, user.aiSystem.currentState.stateEnum);
	}
}
