using UnityEngine;
using System.Collections;

// 커리어 라운드 선택 : 리그의 다섯 라운드 중 도달한 라운드까지 골라 경기 시작 (다시하기, 다음 라운드는 바로 시작)
public class UI_CareerTeamSelect : MonoBehaviour {

	public GameObject root_LeagueSelect;
	public UILabel label_League;
	public UILabel label_Round;

	int curRound = 1;

	void OnEnable()
	{
		UI_Account.instance.SetUI_LeagueSelect( false );

		if( InPlayManager.isReStart )
		{
			curRound = InPlayManager.restartRound;
			StartCoroutine( Co_StartNextFrame() );
			return;
		}
		if( InPlayManager.isNext )
		{
			InPlayManager.isNext = false;
			curRound = InPlayManager.nextRound;
			InPlayManager.nextRound = -1;
			StartCoroutine( Co_StartNextFrame() );
			return;
		}

		// 그 리그에서 도달한 라운드
		curRound = Mathf.Clamp( Account_Manager.instance.gameData.curRound, Get_FirstRound(), Get_FirstRound() + 4 );
		Update_Label();
	}

	int Get_FirstRound()
	{
		return ( (int)InPlayManager.Instnace.curLeague - 1 ) * 5 + 1;
	}

	// 리그 안의 라운드 (1 ~ 5)
	public void ButtonDelegate_Round( int round )
	{
		int wanted = Get_FirstRound() + round - 1;
		if( wanted > Account_Manager.instance.gameData.curRound )
		{
			return;
		}
		curRound = wanted;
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
		InPlayManager.Instnace.gameMode = StateDictionary.GameModeState.CAREER;
		InPlayManager.Instnace.curPlayRound = curRound;
		InPlayManager.Instnace.userTeamID = StateDictionary.TeamID.SOUTH_TEAM;
		this.gameObject.SetActive( false );
		InPlayManager.Instnace.GameStart();
	}

	public void ButtonDelegate_Back()
	{
		this.gameObject.SetActive( false );
		root_LeagueSelect.SetActive( true );
	}

	void Update_Label()
	{
		label_League.text = InPlayManager.Instnace.curLeague.ToString();
		label_Round.text = "ROUND " + curRound;
	}
}
