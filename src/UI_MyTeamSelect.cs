using UnityEngine;

// 커리어 팀 선택 (처음 한 번) : 빨강 또는 파랑 팀을 고르면 리그 선택으로
public class UI_MyTeamSelect : MonoBehaviour {

	public GameObject root_Lobby;
	public GameObject root_LeagueSelect;

	public void ButtonDelegate_Red()	{ Select( StateDictionary.TeamID.SOUTH_TEAM ); }
	public void ButtonDelegate_Blue()	{ Select( StateDictionary.TeamID.NORTH_TEAM ); }

	void Select( StateDictionary.TeamID teamID )
	{
		Account_Manager.instance.gameData.myTeamID = teamID;
		Account_Manager.instance.SaveGameData();
		this.gameObject.SetActive( false );
		root_LeagueSelect.SetActive( true );
	}

	public void ButtonDelegate_Back()
	{
		this.gameObject.SetActive( false );
		root_Lobby.SetActive( true );
	}
}
