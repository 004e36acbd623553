/*
 * Tests of the result buttons, career rounds and league select, My Team skill-ups and reset, paid
 * ads and sign-in, all through host commands. Several tests reuse one save folder across Runs to
 * show what was saved, and set coins, rounds or levels on the game data directly to reach a case
 * quickly. Win fixes a score and finishes the match so the result screen is up for the next click.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;
using Xunit;

// The result buttons, career, My Team, more coins and sign-in through the host's scenes, then the rules they rest on.
public class MenuTests
{
	/// <summary>
	/// These getters are read again each time because every Run replaces the manager and its data.
	/// </summary>
	static Account_GameData data { get { return Account_Manager.instance.gameData; } }
	static InPlayManager inPlay { get { return InPlayManager.Instnace; } }

	/// <summary>
	/// Run takes all three steps; from the lobby, Then only needs the last two because the host is
	/// already waiting.
	/// </summary>
	static readonly string[] career = { "wait 2", "click UI_Lobby.ButtonDelegate_Play", "click UI_Lobby.ButtonDelegate_CareerPlay" };

	static void Win()
	{
		TestHost.Then("wait 1");
		inPlay.northGoal.score = 9;	// the user's points go into the goal he attacks
		inPlay.GameFinish();
		// Waits long enough for the result screen's buttons to take clicks.
		TestHost.Then("wait 6");
	}

	[Fact]
	public void Career_TeamOnce_RoundsPlayTheirOpponent_AndAWinOpensTheNextRound()
	{
		string save = TestHost.NewSaveFolder();
		Assert.Contains("CHOOSE YOUR CAREER TEAM", TestHost.Run(save, career[0], career[1], career[2], "show"));
		TestHost.Then("click UI_MyTeamSelect.ButtonDelegate_Red", "click UI_LeagueSelect.ButtonDelegate_Enter", "click UI_CareerTeamSelect.ButtonDelegate_Start");
		// Picking Red makes the user the south team, which attacks northGoal in Win.
		Assert.Equal(StateDictionary.TeamID.SOUTH_TEAM, data.myTeamID);
		Win();
		Assert.Equal(2, data.curRound);
		// Round 2's opponent is the green team.
		Assert.Contains("label_TeamnameRight: \"GREEN\"", TestHost.Then("click UI_InGame.ButtonDelegate_Next", "wait 3", "show"));
		Assert.Equal(2, inPlay.curPlayRound);
		// a drawn career match: the draw text, no champion texts
		inPlay.GameFinish();
		string draw = TestHost.Then("wait 6", "show");
		Assert.Contains("sprite_Draw: sprite", draw);
		Assert.DoesNotContain("sprite_Champ", draw);

		// the team is chosen once: career goes straight to the league select
		Assert.Contains("sprite_League: sprite village_league", TestHost.Run(save, career[0], career[1], career[2], "show"));
	}

	[Fact]
	public void LeagueSelect_LockedUntilTheRound_EntryFeeTakenOnce()
	{
		string save = TestHost.NewSaveFolder();
		TestHost.Run(save, career[0], career[1], career[2], "click UI_MyTeamSelect.ButtonDelegate_Blue", "click UI_LeagueSelect.ButtonDelegate_Back");
		// At round 1 the next league to the right shows as locked.
		Assert.Contains("label_Unlock: \"LOCKED\"", TestHost.Then(career[1], career[2], "click UI_LeagueSelect.ButtonDelegate_Right", "show"));

		data.curRound = 6;
		data.coin = 60000;
		// Round 6 unlocks the league two to the right, but 60,000 coins don't cover its fee.
		Assert.Contains("NOT ENOUGH COINS", TestHost.Then("click UI_LeagueSelect.ButtonDelegate_Back", career[1], career[2], "click UI_LeagueSelect.ButtonDelegate_Right", "click UI_LeagueSelect.ButtonDelegate_Right", "click UI_LeagueSelect.ButtonDelegate_Enter", "show"));
		// Check closes the popup and Left goes one league back; entering there costs 60,000 −
		// 10,000 = 50,000.
		string round = TestHost.Then("click UI_LeagueSelect.ButtonDelegate_Check", "click UI_LeagueSelect.ButtonDelegate_Left", "click UI_LeagueSelect.ButtonDelegate_Enter", "show");
		Assert.Contains("label_Round: \"ROUND 6\"", round);
		Assert.Equal(10000, data.coin);
		Assert.Equal(StateDictionary.LeagueType.LeagueType_Downtown, data.curLeague);

		// entered once: no fee the next time, round 6 plays the pink team on round 6's difficulty
		TestHost.Run(save, career[0], career[1], career[2], "click UI_LeagueSelect.ButtonDelegate_Enter");
		Assert.Equal(10000, data.coin);
		Assert.Contains("label_TeamnameRight: \"PINK\"", TestHost.Then("click UI_CareerTeamSelect.ButtonDelegate_Start", "wait 3", "show"));
		Assert.Equal(6, inPlay.curPlayRound);
	}

	[Fact]
	public void ResultButtons_RestartLobbyAndMyTeam()
	{
		string save = TestHost.NewSaveFolder();
		TestHost.Run(save, TestHost.SingleMatch("ButtonDelegate_Hard"));
		Win();
		Assert.Contains("ads: interstitial", TestHost.Then("click UI_InGame.ButtonDelegate_ResultRestart", "wait 5"));
		Assert.Equal(StateDictionary.PlayState.PLAY, inPlay.playState);
		// The difficulty is a static on InPlayManager and survives the restart.
		Assert.Equal(StateDictionary.DifficultMode.Hard, InPlayManager.difficultMode);

		Win();
		// My Team with no career team asks for one, once
		Assert.Contains("CHOOSE YOUR CAREER TEAM FIRST", TestHost.Then("click UI_InGame.ButtonDelegate_MyTeam", "wait 1", "show"));
		TestHost.Then(TestHost.SingleMatch());
		Win();
		string lobby = TestHost.Then("click UI_InGame.ButtonDelegate_ResultLobby", "wait 1", "show");
		Assert.Contains("Label_Title: \"FREE STYLE\"", lobby);
		Assert.DoesNotContain("CHOOSE YOUR CAREER TEAM FIRST", lobby);
		// With the south team set as the career team, My Team opens with the red cards.
		data.myTeamID = StateDictionary.TeamID.SOUTH_TEAM;
		TestHost.Then(TestHost.SingleMatch());
		Win();
		Assert.Contains("card_red_guard: sprite", TestHost.Then("click UI_InGame.ButtonDelegate_MyTeam", "wait 1", "show"));
	}

	[Fact]
	public void MyTeam_SkillUpCostsCoinsRaisesTheLevel_StopsAtMax_AndResetAsks()
	{
		string save = TestHost.NewSaveFolder();
		TestHost.Run(save, "wait 1");
		data.myTeamID = StateDictionary.TeamID.NORTH_TEAM;
		data.coin = 15000;
		Assert.Contains("card_blue_guard: sprite", TestHost.Then("click UI_Lobby.ButtonDelegate_MyTeam", "show"));
		// A speed skill-up costs 10,000: 15,000 becomes 5,000 and the level goes from 0 to 1.
		TestHost.Then("click UI_MyTeam.ButtonDelegate_SkillGuard", "click UI_SkillUp.ButtonDelegate_SpeedTry", "click UI_SkillUp.ButtonDelegate_PopupTry");
		Assert.Equal(1, data.abilitySet.guard.speedLevel);
		Assert.Equal(5000, data.coin);

		// With 5,000 left the same upgrade is refused.
		Assert.Contains("NOT ENOUGH COINS", TestHost.Then("click UI_SkillUpProgress.ButtonDelegate_Close", "click UI_SkillUp.ButtonDelegate_SpeedTry", "click UI_SkillUp.ButtonDelegate_PopupTry", "show"));
		data.abilitySet.guard.blockLevel = data.abilitySet.guard.blockMaxLevel;
		// At the block skill's max level, Try shows no purchase question.
		Assert.DoesNotContain("SKILL UP FOR", TestHost.Then("click UI_SkillUp.ButtonDelegate_PopupCheck", "click UI_SkillUp.ButtonDelegate_BlockTry", "show"));

		TestHost.Run(save, "wait 1");
		Assert.Equal(1, data.abilitySet.guard.speedLevel);
		Assert.Contains("RESET ALL DATA?", TestHost.Then("click UI_Lobby.ButtonDelegate_MyTeam", "click UI_MyTeam.ButtonDelegate_Reset", "show"));
		TestHost.Then("click UI_MyTeam.ButtonDelegate_ResetYes");
		// Confirming the reset sets the levels back to 0 and clears the career team.
		Assert.Equal(0, data.abilitySet.guard.speedLevel);
		Assert.Equal(StateDictionary.TeamID.NONE, data.myTeamID);
	}

	[Fact]
	public void MoreCoins_OnlyAFinishedAdPays()
	{
		string save = TestHost.NewSaveFolder();
		// the button is back in the lobby after Play, Single, Back
		Assert.Contains("button_MoreCoin: sprite", TestHost.Run(save, "wait 2", "click UI_Lobby.ButtonDelegate_Play", "click UI_Lobby.ButtonDelegate_SinglePlay", "click UI_SingleTeamSelect.ButtonDelegate_Back", "show"));
		Assert.Contains("WATCH AN AD", TestHost.Then("click UI_Lobby.ButtonDelegate_Tutorial", "show"));
		// The first ad doesn't finish, so no coins are paid.
		TestHost.Then("click UI_InGame.View_AD");
		Assert.Equal(0, data.coin);
		Advertisement.nextResult = ShowResult.Finished;
		TestHost.Then("click UI_InGame.View_AD");
		Assert.Equal(3000, data.coin);
		TestHost.Run(save, "wait 1");
		Assert.Equal(3000, data.coin);
	}

	[Fact]
	public void SignIn_ReloadsTheGame_OrHidesTheBlackScreen()
	{
		string output = TestHost.Run(TestHost.NewSaveFolder(), "wait 1", "click UI_Lobby.ButtonDelegate_NeedSign", "wait 1");
		// The lobby's Awake prints twice: once at boot and once when a successful sign-in reloads
		// the game.
		Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(output, "UILobby====Awake").Count);

		// A failed sign-in only hides the black screen; the finally sets the switch back for later
		// tests.
		Social.signInSucceeds = false;
		try
		{
			TestHost.Run(TestHost.NewSaveFolder(), "wait 1", "click UI_Lobby.ButtonDelegate_NeedSign");
			Assert.False(GameObject.Find("UI Root").transform.Find("black_BeforeLogin").gameObject.activeSelf);
		}
		finally { Social.signInSucceeds = true; }
	}
}
