using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The shot derby, its tutorial and the waiting room through the host's own scenes, and the shot derby's scoring rules.
public class ShotDerbyTests
{
	// a swipe up of dy pixels in the lower screen (at the first spot 250 is clean, shorter falls short, longer hits the board)
	static string[] Shot(int dy) { return new[] { "touch down 640 100", "touch move 640 " + (100 + dy), "touch up 640 " + (100 + dy) }; }

	static string Then(params string[] commands) { return TestHost.Then(commands); }

	// runs half-second frames with a look at the screen each, for ten seconds
	static string Watch()
	{
		List<string> commands = new List<string>();
		// Twenty half-second frames make ten seconds.
		for (int i = 0; i < 20; i++) { commands.Add("wait 0.5"); commands.Add("show"); }
		return Then(commands.ToArray());
	}

	// lobby -> shot derby -> start with these coins: the item shop (or the tutorial)
	static string Open(string save, int coin, bool tutorialDone = true)
	{
		TestHost.Run(save, "wait 1");
		Account_Manager.instance.gameData.tutorialComplete = tutorialDone;
		Account_Manager.instance.gameData.coin = coin;
		// So label_MyCoin shows the coins just set.
		UI_Account.instance.Update_CoinLabel();
		return Then("click UI_Lobby.ButtonDelegate_ShotDerby", "click UI_ShotDerby.ButtonDelegate_Start", "wait 1", "show");
	}

	[Fact]
	public void ItemShop_Shooting_Result_Pause_AndTheResultButtons()
	{
		string save = TestHost.NewSaveFolder();
		string shop = Open(save, 15000);
		Assert.NotNull(GameObject.FindWithTag("Root_Court"));
		Assert.Contains("label_ItemDesc: \"More Points for\neach shot made\"", shop);
		// The expected text uses the same N0 format, so the check holds under any group separator.
		Assert.Contains("label_MyCoin: \"" + string.Format("{0:N0}", 15000) + "\"", shop);
		string buy = Then("click UI_ShotDerbyIngame.ButtonDelegate_ItemTime button_ItemTime", "click UI_ShotDerbyIngame.ButtonDelegate_ItemBuy", "show");
		Assert.Contains("More play time", buy);
		Assert.Contains("BUY THIS ITEM FOR 10,000 COINS?", buy);
		string bought = Then("click UI_ShotDerbyIngame.ButtonDelegate_ItemPopupBuy", "click UI_ShotDerbyIngame.ButtonDelegate_ItemPoint button_ItemPoint",
			"click UI_ShotDerbyIngame.ButtonDelegate_ItemBuy", "click UI_ShotDerbyIngame.ButtonDelegate_ItemPopupBuy", "show");
		Assert.Contains("button_ItemTime: sprite btn_itemtime_bought", bought);
		Assert.Contains("NOT ENOUGH COINS", bought);
		// The time item cost 10,000 of the 15,000. The point item was then refused.
		Assert.Equal(5000, Account_Manager.instance.gameData.coin);

		// the time item makes it 70 s; a clean shot from the first spot, then the next spot
		Assert.Contains("label_Time: \"69.9", Then("click UI_ShotDerbyIngame.ButtonDelegate_ItemPopupCheck", "click UI_ShotDerbyIngame.ButtonDelegate_ItemStart", "show"));
		Then(Shot(250));
		string shot = Watch();
		Assert.Contains("sprite_GoalType: sprite clean Shot", shot);
		// Clean from the first spot: 200 plus the 50 distance bonus.
		Assert.Contains("label_CurScore: \"250\"", shot);
		// A goal moves the player on to the next spot, index 1.
		Assert.Equal(1, GameLogic_Shotderby.instance.playerMe.curPosIndex);

		// a touch on the pause button starts no shot; pause stops the clock
		Then("touch down 240 60");
		Assert.False(GameLogic_Shotderby.instance.playerMe.isSwipeStart);
		string time = UI_ShotDerbyIngame.instance.label_Time.text;
		Assert.Contains("label_Pause: \"PAUSE\"", Then("click UI_ShotDerbyIngame.ButtonDelegate_Pause", "wait 3", "show"));
		// After 3 s paused the time text has not changed.
		Assert.Equal(time, UI_ShotDerbyIngame.instance.label_Time.text);

		// time runs out: score, coins and best score saved
		string result = Then("click UI_ShotDerbyIngame.ButtonDelegate_PauseResume", "wait 65", "show");
		Assert.Contains("label_YourScore: \"250\"", result);
		// 250 points pay 25 coins. With the 5,000 left that makes 5,025.
		Assert.Contains("label_YourCoin: \"+25\"", result);
		Assert.Contains("sprite_BestScore: sprite txt_best_score", result);
		Assert.Contains("interstitial", result.ToLower());

		// restart goes straight to a new game with the saved best score, mode to the shot-derby screen, lobby to the lobby
		string restart = Then("click UI_ShotDerbyIngame.ButtonDelegate_SingleRestart", "wait 1", "show");
		Assert.Contains("label_BestScore: \"250\"", restart);
		Assert.Contains("label_MyCoin: \"" + string.Format("{0:N0}", 5025) + "\"", restart);
		Assert.Contains("btn_single_play", Then("click UI_ShotDerbyIngame.ButtonDelegate_SingleMode", "wait 1", "show"));
		Then("click UI_ShotDerby.ButtonDelegate_Start", "wait 1");
		Assert.Contains("Label_Title", Then("click UI_ShotDerbyIngame.ButtonDelegate_SingleLobby", "wait 1", "show"));
		TestHost.Run(save, "wait 1");
		Assert.Equal(250, Account_Manager.instance.gameData.shotderbySingleBestScore);
		Assert.Equal(5025, Account_Manager.instance.gameData.coin);
	}

	[Fact]
	public void TutorialTheFirstTime_StepsAndPopups_FinishingIsSaved()
	{
		string save = TestHost.NewSaveFolder();
		string guide = Open(save, 0, false);
		Assert.Contains("TUTORIAL: SWIPE UP", guide);
		Assert.Contains("sprite_TutorialText: sprite txt_needtosuccess", guide);
		Then("click UI_ShotDerbyIngame.ButtonDelegate_TutorialPopUp", "wait 1");
		// A swipe of 280 misses, which brings up the try-again popup.
		Then(Shot(280));
		Assert.Contains("sprite_TutorialText: sprite txt_tryitagain", Watch());
		Then("click UI_ShotDerbyIngame.ButtonDelegate_TutorialPopUp", "wait 1");
		// Three more shots bring the tutorial to its end.
		foreach (int dy in new[] { 250, 240, 297 })
		{
			Then(Shot(dy));
			Watch();
		}
		Assert.Contains("sprite_TutorialText: sprite txt_popup_Congratulations", Then("show"));
		Assert.Contains("sprite_TutorialText: sprite txt_ready_to_challenge", Then("click UI_ShotDerbyIngame.ButtonDelegate_TutorialPopUp", "show"));
		Assert.Contains("label_ItemDesc", Then("click UI_ShotDerbyIngame.ButtonDelegate_TutorialPopUp", "show"));
		Assert.True(Account_Manager.instance.gameData.tutorialComplete);

		// saved: the next time starts at the item shop; the tutorial button still opens the tutorial
		TestHost.Run(save, "wait 1");
		string again = Then("click UI_Lobby.ButtonDelegate_ShotDerby", "click UI_ShotDerby.ButtonDelegate_Start", "wait 1", "show");
		Assert.Contains("label_ItemDesc", again);
		Assert.DoesNotContain("TUTORIAL", again);
		TestHost.Run(save, "wait 1");
		Assert.Contains("txt_needtosuccess", Then("click UI_Lobby.ButtonDelegate_ShotDerby", "click UI_ShotDerby.ButtonDelegate_Tutorial", "wait 1", "show"));
	}

	[Fact]
	public void Connect_OpensTheWaitingRoom()
	{
		string shown = TestHost.Run(TestHost.NewSaveFolder(), "wait 1", "click UI_Lobby.ButtonDelegate_ShotDerby", "click UI_ShotDerby.ButtonDelegate_Connect", "show");
		Assert.Contains("WAITING FOR AN OPPONENT", shown);
		// it goes with the shot-derby screen
		Assert.DoesNotContain("WAITING FOR AN OPPONENT", Then("click UI_ShotDerby.ButtonDelegate_Back", "show"));
	}

	// From the first spot (distance 1.8 m: 50 bonus): clean 200, bank 150, nice 100, miss and oops nothing.
	[Theory]
	[InlineData(150, "oops", 0)]
	[InlineData(225, "nice", 150)]
	[InlineData(280, "miss", 0)]
	[InlineData(300, "bank Shot", 200)]
	public void GoalTypes_TheirTextsAndPoints(int swipe, string text, int score)
	{
		Open(TestHost.NewSaveFolder(), 0);
		Then("click UI_ShotDerbyIngame.ButtonDelegate_ItemStart");
		Then(Shot(swipe));
		// The trailing space means the goal-type name has to end right there.
		Assert.Contains("sprite_GoalType: sprite " + text + " ", Watch());
		Assert.Equal(score, GameLogic_Shotderby.instance.curScore);
	}

	[Fact]
	public void Combo_Fever_SpecialBall_AndTheItems()
	{
		Open(TestHost.NewSaveFolder(), 0);
		Then("click UI_ShotDerbyIngame.ButtonDelegate_ItemStart");
		GameLogic_Shotderby logic = GameLogic_Shotderby.instance;
		BasketBall_Shotderby ball = new GameObject("ball").AddComponent<BasketBall_Shotderby>();
		ball.player = logic.playerMe;
		// At this area a clean goal is worth 250, a bank 200 and a nice 150.
		ball.shootAreaIndex = 3;
		int total = 0;
		void Goal(ShotderbyGoalType type, int points)
		{
			logic.Shoot_Result(ball, type);
			total += points;
			Assert.Equal(total, logic.curScore);
		}

		// each goal of a combo 10 % more; the fifth in a row starts the fever
		foreach (int points in new[] { 250, 275, 300, 325 }) Goal(ShotderbyGoalType.GoalType_Clean, points);
		Assert.False(logic.isFeverMode);
		Goal(ShotderbyGoalType.GoalType_Clean, 350);
		Assert.True(logic.isFeverMode);
		Assert.Contains("sprite_FeverText: sprite txt_fever_start", Then("show"));
		// a ball thrown in the fever counts double, the special ball double again
		ball.isFever = true;
		// Sixth goal: 375 × 2 = 750.
		Goal(ShotderbyGoalType.GoalType_Clean, 750);
		ball.isSpecial = true;
		// Seventh goal: 400 × 2 for the fever × 2 for the special ball = 1,600.
		Goal(ShotderbyGoalType.GoalType_Clean, 1600);
		Assert.Contains("sprite_GoalType: sprite txt_speacial_bonus", Then("show"));
		ball.isFever = ball.isSpecial = false;
		// a miss ends the combo; the fever runs out in 7 s
		Goal(ShotderbyGoalType.GoalType_Miss, 0);
		Assert.Equal(0, logic.comboCount);
		// 7.5 s is past the 7 s fever.
		Then("wait 7.5");
		Assert.False(logic.isFeverMode);

		// the point item: 20 % more; the miss item keeps the combo once
		logic.useItemPoint = true;
		// First goal of a new combo: 200 × 1.2 = 240.
		Goal(ShotderbyGoalType.GoalType_Bank, 240);
		logic.useItemMiss = true;
		Goal(ShotderbyGoalType.GoalType_Oops, 0);
		// The miss item kept the combo through the oops.
		Assert.Equal(1, logic.comboCount);
		// The rises multiply: 150 × 1.1 × 1.2 = 198.
		Goal(ShotderbyGoalType.GoalType_Nice, 198);
		Goal(ShotderbyGoalType.GoalType_Miss, 0);
		// The miss item covers only one miss, so the next miss resets the combo.
		Assert.Equal(0, logic.comboCount);
	}

	[Fact]
	public void SpecialBallEveryFifth_AndTheCleanItemSendsAShortShotIn()
	{
		Open(TestHost.NewSaveFolder(), 10000);
		Then("click UI_ShotDerbyIngame.ButtonDelegate_ItemClean button_ItemClean", "click UI_ShotDerbyIngame.ButtonDelegate_ItemClean button_ItemClean",
			"click UI_ShotDerbyIngame.ButtonDelegate_ItemStart", "wait 1");
		Assert.True(GameLogic_Shotderby.instance.useItemClean);
		Player_ShotDerby player = GameLogic_Shotderby.instance.playerMe;
		BasketBall_Shotderby first = player.ball;
		// Balls 2 to 4 are plain. The fifth created here is the special one.
		for (int i = 2; i <= 5; i++)
		{
			Assert.False(player.ball.isSpecial);
			player.ball.transform.parent = null;
			player.Create_Ball();
		}
		Assert.True(player.ball.isSpecial);
		// The extra ball is removed and the first one goes back on the hand bone, so the shot
		// below throws it.
		Object.Destroy(player.ball.gameObject);
		player.ball = first;
		player.ani.Set_BallToAnimationBone(first.gameObject);

		// the clean item's one-in-ten chance comes up: a shot far too short goes in clean
		int seed = 0;
		// Finds the first seed whose first Random.value is at most 0.1, then reseeds so the shot's
		// roll draws that same value.
		do Random.InitState(++seed); while (Random.value > 0.1f);
		Random.InitState(seed);
		// Without the item a swipe of 150 is an oops.
		Then(Shot(150));
		Assert.Contains("sprite_GoalType: sprite clean Shot", Watch());
	}
}
