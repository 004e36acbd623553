/*
 * Holds the scene's table of player model prefabs and loads team models for each game mode. Awake
 * publishes the component as a static instance, which the model lookup and each public
 * LoadCharacter method check first. Single games assign the red and blue sets by the user's side.
 * Career games dress the user's team by the saved team ID and the opponent by round, and the
 * Downtown and Champion leagues build model names from the round number through
 * LoadCharacter_Carrer.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Serializable, so entries of list_PlayerModel can be shown and set in the Inspector.
/// </summary>
[System.Serializable]
public class PlayerModelInfo
{
	public StateDictionary.PlayerModelType modelType;
	public GameObject modelPrefab;
}

public class Player_ModelResources : MonoBehaviour {

	public List<PlayerModelInfo> list_PlayerModel = new List<PlayerModelInfo>();
	/// <summary>
	/// Set to the last instance to run Awake. Until then it is null, which makes the static
	/// accessors return null or do nothing.
	/// </summary>
	public static Player_ModelResources instance = null;

	void Awake()
	{
		instance = this;
	}

	//##################################
	// 스태틱
	public static GameObject Get_PlayerModel(StateDictionary.PlayerModelType modelType)
	{
		if(instance == null) { return null; }
		return instance._Get_PlayerModel(modelType);
	}

	public GameObject _Get_PlayerModel(StateDictionary.PlayerModelType modelType)
	{
		// The first entry with the requested type wins. The result is null when no entry matches.
		PlayerModelInfo info = list_PlayerModel.Find(x => x.modelType == modelType);
		if(info == null) { return null; }
		return info.modelPrefab;
	}

	/// <summary>
	/// Checks root's direct children by name, then searches each child's subtree in order, and
	/// returns the first match or null. Root itself is never compared.
	/// </summary>
	public static Transform FindChild_Recur(string boneName, Transform root)
	{
		Transform result = root.FindChild(boneName);
		if(result == null) {
			for(int i = 0; i < root.childCount; i++) {
				result = FindChild_Recur(boneName, root.GetChild(i));
				if(result != null) { return result; }
			}
			return null;
		} else {
			return result;
		}
	}

	public static void LoadCharacter_Single(Team south, Team north, ref string teamName_Me, ref string teamName_Enemy, ref StateDictionary.TeamID userTeamID, ref StateDictionary.TeamID curUserTeamGoal)
	{
		if(instance == null) { return; }

		// The south side, which is the user's here, gets red models and the north side gets blue.
		if(userTeamID == StateDictionary.TeamID.SOUTH_TEAM) {
			south.guard.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_RedGuard);
			south.forward.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_RedForward);
			south.center.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_RedCenter);

			north.guard.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_BlueGuard);
			north.forward.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_BlueForward);
			north.center.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_BlueCenter);

			teamName_Me = "RED";
			teamName_Enemy = "BLUE";
		} else {
			// Otherwise north gets red and south gets blue, with the user named BLUE. Both ref IDs
			// are set to SOUTH_TEAM, so userTeamID leaves as SOUTH_TEAM on either path.
			north.guard.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_RedGuard);
			north.forward.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_RedForward);
			north.center.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_RedCenter);

			south.guard.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_BlueGuard);
			south.forward.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_BlueForward);
			south.center.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_BlueCenter);

			teamName_Me = "BLUE";
			teamName_Enemy = "RED";
			userTeamID = StateDictionary.TeamID.SOUTH_TEAM;
			curUserTeamGoal = StateDictionary.TeamID.SOUTH_TEAM;
		}
	}

	/// <summary>
	/// Dresses the user's team, passed in as south, by the saved team ID. SOUTH_TEAM gives red and
	/// NORTH_TEAM gives blue; any other value leaves the models and the name untouched.
	/// </summary>
	public static void LoadCharacter_CarrerUser(Team south, ref string teamName_Me)
	{
		if(instance == null) { return; }

		if(Account_Manager.instance.gameData.myTeamID == StateDictionary.TeamID.SOUTH_TEAM) {
			south.guard.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_RedGuard);
			south.forward.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_RedForward);
			south.center.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_RedCenter);

			teamName_Me = "RED";
		} else if(Account_Manager.instance.gameData.myTeamID == StateDictionary.TeamID.NORTH_TEAM) {
			south.guard.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_BlueGuard);
			south.forward.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_BlueForward);
			south.center.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_BlueCenter);

			teamName_Me = "BLUE";
		}
	}

	public static void LoadCharacter_CarrerVillage(Team north, int curPlayRound, ref string teamName_Enemy)
	{
		if(instance == null) { return; }
		
		// Round 1 gives the opponent the colour the user does not have. Rounds 2 to 5 use fixed
		// colours, and any other round changes nothing.
		if(curPlayRound == 1) {
			if(Account_Manager.instance.gameData.myTeamID == StateDictionary.TeamID.SOUTH_TEAM) {
				north.guard.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_BlueGuard);
				north.forward.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_BlueForward);
				north.center.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_BlueCenter);

				teamName_Enemy = "BLUE";
			} else if(Account_Manager.instance.gameData.myTeamID == StateDictionary.TeamID.NORTH_TEAM) {
				north.guard.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_RedGuard);
				north.forward.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_RedForward);
				north.center.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_RedCenter);

				teamName_Enemy = "RED";
			}
		} else if(curPlayRound == 2) {
			north.guard.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_GreenGuard);
			north.forward.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_GreenForward);
			north.center.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_GreenCenter);
			teamName_Enemy = "GREEN";
		} else if(curPlayRound == 3) {
			north.guard.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_OrangeGuard);
			north.forward.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_OrangeForward);
			north.center.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_OrangeCenter);
			teamName_Enemy = "ORANGE";
		} else if(curPlayRound == 4) {
			north.guard.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_PurpleGuard);
			north.forward.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_PurpleForward);
			north.center.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_PurpleCenter);
			teamName_Enemy = "PURPLE";
		} else if(curPlayRound == 5) {
			north.guard.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_BlackGuard);
			north.forward.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_BlackForward);
			north.center.Set_PlayerModel(StateDictionary.PlayerModelType.PlayerModel_BlackCenter);
			teamName_Enemy = "BLACK";
		}
	}

	// Downtown
	public static void LoadCharacter_CarrerDowntown(Team north, int curPlayRound, ref string teamName_Enemy)
	{
		if(instance == null) { return; }
	
		// curPlayRound comes back reduced by 5, so the name checks below use the league round.
		// Round 6 loads the Downtown/1_team_ models and names the enemy PINK. A reduced round
		// outside 1 to 5 still loads models but leaves the name unchanged.
		LoadCharacter_Carrer(north, ref curPlayRound, 5, "Downtown/");

		if(curPlayRound == 1) {
			teamName_Enemy = "PINK";
		} else if(curPlayRound == 2) {
			teamName_Enemy = "GREEN";
		} else if(curPlayRound == 3) {
			teamName_Enemy = "ORANGE";
		} else if(curPlayRound == 4) {
			teamName_Enemy = "PURPLE";
		} else if(curPlayRound == 5) {
			teamName_Enemy = "BLACK";
		}
	}

	// Champion
	public static void LoadCharacter_CarrerChampion(Team north, int curPlayRound, ref string teamName_Enemy)
	{
		if(instance == null) { return; }

		// The round is reduced by 10 here, so round 11 loads the Champion/1_team_ models and names
		// the enemy GREEN.
		LoadCharacter_Carrer(north, ref curPlayRound, 10, "Champion/");
		
		if(curPlayRound == 1) {
			teamName_Enemy = "GREEN";
		} else if(curPlayRound == 2) {
			teamName_Enemy = "ORANGE";
		} else if(curPlayRound == 3) {
			teamName_Enemy = "BROWN";
		} else if(curPlayRound == 4) {
			teamName_Enemy = "PURPLE";
		} else if(curPlayRound == 5) {
			teamName_Enemy = "BLACK";
		}
	}

	private static void LoadCharacter_Carrer(Team north, ref int curPlayRound, int offset, string league)
	{
		// Model names join the league prefix, the reduced round and a role suffix, such as
		// "Downtown/" + 1 + "_team_center". The reduced value is also handed back through ref.
		curPlayRound = curPlayRound - offset;
		string centerPlayerName = league + curPlayRound + "_team_center";
		string forwardPlayerName = league + curPlayRound + "_team_forward";
		string guardPlayerName = league + curPlayRound + "_team_guard";

		north.guard.Set_PlayerModel(guardPlayerName);
		north.forward.Set_PlayerModel(forwardPlayerName);
		north.center.Set_PlayerModel(centerPlayerName);
	}
}
