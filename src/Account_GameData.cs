using System.Collections.Generic;

// the player's save (Account_Manager keeps it in PlayerPrefs), new Account_GameData() is a fresh save
[System.Serializable]
public class Account_GameData {

	public int coin = 0;

	// career
	public StateDictionary.LeagueType curLeague = StateDictionary.LeagueType.LeagueType_Village;	// highest league entered
	public int curRound = 1;																		// highest round open to play
	public StateDictionary.TeamID myTeamID = StateDictionary.TeamID.NONE;							// career team, chosen once

	// my team skill levels
	public PlayerAbilityInfoSet abilitySet = new PlayerAbilityInfoSet();

	// shot derby
	public int shotderbySingleBestScore = 0;
	public bool tutorialComplete = false;

	// daily mission : the day counted and its progress per MissionType
	public string dailyMissionDay = string.Empty;
	public int[] dailyMissionCount = new int[ System.Enum.GetValues( typeof( MissionType ) ).Length ];

	// achievement : steps counted per id
	public List<string> achievementIDList = new List<string>();
	public List<int> achievementStepList = new List<int>();
}
