/*
 * Two tests boot the host through TestHost: Run resets the game's statics, starts a new host on a
 * save folder and returns what the commands printed, and Then sends more commands to that same
 * host. The first test checks the lobby's texts, sound sprite and music, then sends two clicks the
 * host can't read. The second reuses one save folder across three Runs, so the sound choice must
 * come back from the save.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The start and the sound switch through the host's own scenes.
public class LobbyTests
{
	static string NewSaveFolder() { return TestHost.NewSaveFolder(); }
	static string Run(string saveFolder, params string[] commands) { return TestHost.Run(saveFolder, commands); }

	[Fact]
	public void Start_ShowsTitleAndPlayInTheMachineLanguageAndLobbyMusic()
	{
		string shown = Run(NewSaveFolder(), "wait 1", "show");
		Assert.Contains("Label_Title: \"FREE STYLE\"", shown);
		Assert.Contains("Label_Play: \"PLAY\"", shown);
		Assert.Contains("button_Sound: sprite btn_sound_on", shown);
		Assert.Contains("bgm_Lobby", GameObject.Find("source_BGM").GetComponent<AudioSource>().played);
		// a click the host can't read is reported, and the game runs on
		string bad = TestHost.Then("click UI_Lobby", "click UI_SingleTeamSelect.ButtonDelegate_Quater", "show");
		// Splitting on the message gives one more piece than it has matches, so 2 means each of
		// the two clicks was reported once.
		Assert.Equal(2, bad.Split("host: bad argument").Length - 1);
		Assert.Contains("Label_Title: \"FREE STYLE\"", bad);
	}

	[Fact]
	public void Sound_SwitchesOffAndOn_AndTheChoiceOutlastsARestart()
	{
		string save = NewSaveFolder();
		string off = Run(save, "wait 1", "click UI_Lobby.ButtonDelegate_Sound", "show");
		Assert.Contains("button_Sound: sprite btn_sound_off", off);
		Assert.Equal(0f, GameObject.Find("source_BGM").GetComponent<AudioSource>().volume);

		// This Run builds a new host with fresh statics, so the off sprite can only come from the
		// save folder.
		string again = Run(save, "wait 1", "show");
		Assert.Contains("button_Sound: sprite btn_sound_off", again);

		string on = Run(save, "wait 1", "click UI_Lobby.ButtonDelegate_Sound", "show");
		Assert.Contains("button_Sound: sprite btn_sound_on", on);
		Assert.Equal(1f, GameObject.Find("source_BGM").GetComponent<AudioSource>().volume);
	}
}
