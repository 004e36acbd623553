/*
 * Single-mode setup screen that takes team colour, difficulty and quarter count, keeps them on
 * InPlayManager, and starts a Village-league match. Team is stored on the instance; difficulty and
 * quarter count are static.
 */
using UnityEngine;
using System.Collections;

// 싱글 모드 팀 선택 : 팀 색, 난이도, 쿼터 수를 고르고 경기 시작
public class UI_SingleTeamSelect : MonoBehaviour {

	public GameObject root_Lobby;
	public UILabel label_Team;
	public UILabel label_Difficult;
	public UILabel label_Quater;

	void OnEnable()
	{
		UI_Account.instance.SetUI_LeagueSelect( false );

		// 결과 화면의 다시하기 : 같은 팀으로 바로 시작
		if( InPlayManager.isReStart )
		{
			// On restart the previous team is reused and the match starts on the next frame,
			// without waiting for choices.
			InPlayManager.Instnace.userTeamID = InPlayManager.reStartTeamID;
			StartCoroutine( Co_StartNextFrame() );
			return;
		}
		Update_Label();
	}

	public void ButtonDelegate_Red()
	{
		// Red maps to SOUTH_TEAM and Blue to NORTH_TEAM, matching the label text in Update_Label.
		InPlayManager.Instnace.userTeamID = StateDictionary.TeamID.SOUTH_TEAM;
		Update_Label();
	}

	public void ButtonDelegate_Blue()
	{
		InPlayManager.Instnace.userTeamID = StateDictionary.TeamID.NORTH_TEAM;
		Update_Label();
	}

	public void ButtonDelegate_Easy()	{ Set_Difficult( StateDictionary.DifficultMode.Easy ); }
	public void ButtonDelegate_Normal()	{ Set_Difficult( StateDictionary.DifficultMode.Normal ); }
	public void ButtonDelegate_Hard()	{ Set_Difficult( StateDictionary.DifficultMode.Hard ); }

	void Set_Difficult( StateDictionary.DifficultMode mode )
	{
		InPlayManager.difficultMode = mode;
		Update_Label();
	}

	public void ButtonDelegate_Quater( int count )
	{
		InPlayManager.quaterCount = count;
		Update_Label();
	}

	// 씬이 막 불려진 뒤에는 다른 스크립트들의 Start 가 끝난 다음 프레임에 시작
	IEnumerator Co_StartNextFrame()
	{
		yield return null;
		ButtonDelegate_Start();
	}

	public void ButtonDelegate_Start()
	{
		// Single mode always plays in the Village league, whatever league was selected before.
		InPlayManager.Instnace.curLeague = StateDictionary.LeagueType.LeagueType_Village;
		this.gameObject.SetActive( false );
		InPlayManager.Instnace.GameStart();
	}

	public void ButtonDelegate_Back()
	{
		this.gameObject.SetActive( false );
		// Shows the lobby coin button again, after OnEnable hid it.
		UI_Account.instance.SetUI_LeagueSelect( true );
		root_Lobby.SetActive( true );
	}

	void Update_Label()
	{
		label_Team.text = InPlayManager.Instnace.userTeamID == StateDictionary.TeamID.SOUTH_TEAM ? "RED" : "BLUE";
		label_Difficult.text = InPlayManager.difficultMode.ToString();
		label_Quater.text = InPlayManager.quaterCount.ToString();
	}
}
