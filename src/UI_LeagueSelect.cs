/*
 * Shows one of three leagues at a time, lets the player page between them, and gates entry on
 * cleared rounds and a one-time coin fee. OnEnable first handles the restart and next-league
 * shortcuts by setting InPlayManager's league and jumping straight to career team select.
 * Otherwise it picks the starting page from the saved round count. Each SetLeague_ method stores
 * curLeague and sets the sprites, arrows and lock, and ButtonDelegate_Enter acts on that stored
 * page. Paying the fee raises the saved league, so later entries skip the fee.
 */
using UnityEngine;
using StateDictionary;
public class UI_LeagueSelect : MonoBehaviour {


	public UIButton button_Enter;
	public UISprite sprite_League;
	public UISprite sprite_EntryCoin;
	public GameObject arrow_Left;
	public GameObject arrow_Right;

	public GameObject root_Lobby;
	public GameObject root_Myteam;
	public GameObject root_PopupCoin;
	public GameObject root_CareerTeamSelect;
	public GameObject root_Unlock;

	/// <summary>
	/// The page currently shown, not the saved league; it is compared with the saved league through
	/// LeagueType's ordering.
	/// </summary>
	LeagueType curLeague;
	int clearRound;

    public GameObject root_Tutorial;

	void OnEnable()
	{
		// restart
		if( InPlayManager.isReStart )
		{
			// Reuses the restart league and clears it, returning before the account UI and page
			// setup run.
			InPlayManager.Instnace.curLeague = InPlayManager.restartLeague;
			InPlayManager.restartLeague = LeagueType.LeagueType_None;
			this.gameObject.SetActive( false );
			root_CareerTeamSelect.SetActive( true );
			return;
		}



		// UI Select
		UI_Account.instance.SetUI_LeagueSelect( false );
		
		curLeague = Account_Manager.instance.gameData.curLeague;
		clearRound = Account_Manager.instance.gameData.curRound;


		// 다음 유적지로 넘어가기 누르고 왔을 때
		if( InPlayManager.isNext )
		{
			// Relies on LeagueType ordering: the next league is entered directly only if it was
			// already paid for. Otherwise the next-flags are cleared and the normal page is shown.
			if( InPlayManager.nextLeague <= Account_Manager.instance.gameData.curLeague )
			{
				InPlayManager.Instnace.curLeague = InPlayManager.nextLeague;
				this.gameObject.SetActive( false );
				root_CareerTeamSelect.SetActive( true );
				// 그 연맹의 라운드가 이미 클리어 되었을 때
				InPlayManager.nextLeague = LeagueType.LeagueType_None;
				return;
			}
			else
			{
				InPlayManager.isNext = false;
				InPlayManager.nextRound = 0;
				InPlayManager.nextLeague = LeagueType.LeagueType_None;
			}
		}



		// Thresholds: 11 or more cleared rounds opens on Championship, 6–10 on Downtown, below 6
		// on Village; for example, round 7 opens on Downtown.
		if( clearRound >= 11 )
		{
			SetLeague_Championship();
		}
		else if( clearRound >= 6 )
		{
			SetLeague_Downtown();
		}
		else
		{
			SetLeague_Village();
		}
	}

	#region Button
	/// <summary>
	/// Each arrow moves one page; at the ends it does nothing, which matches the hidden arrows.
	/// </summary>
	public void ButtonDelegate_Left()
	{
		if( curLeague == LeagueType.LeagueType_Downtown )
		{
			SetLeague_Village();
		}
		else if( curLeague == LeagueType.LeagueType_Championship )
		{
			SetLeague_Downtown();
		}
	}

	public void ButtonDelegate_Right()
	{
		if( curLeague == LeagueType.LeagueType_Village )
		{
			SetLeague_Downtown();
		}
		else if( curLeague == LeagueType.LeagueType_Downtown )
		{
			SetLeague_Championship();
		}
	}

	void SetLeague_Village()
	{
		curLeague = LeagueType.LeagueType_Village;
		sprite_League.spriteName = "village_league";
		// Village has no fee and no lock.
		sprite_EntryCoin.enabled = false;
		root_Unlock.SetActive( false );
		button_Enter.gameObject.SetActive( true );
		arrow_Left.SetActive( false );
		arrow_Right.SetActive( true );
	}
	void SetLeague_Downtown()
	{
		curLeague = LeagueType.LeagueType_Downtown;
		sprite_League.spriteName = "downtown_league";
		sprite_EntryCoin.enabled = true;
		sprite_EntryCoin.spriteName = "entryfee_downtown";
		// Same unlock thresholds as in OnEnable.
		Set_Unlock( 6 );
		arrow_Left.SetActive( true );
		arrow_Right.SetActive( true );
	}
	void SetLeague_Championship()
	{
		curLeague = LeagueType.LeagueType_Championship;
		sprite_League.spriteName = "championship_league";
		sprite_EntryCoin.enabled = true;
		sprite_EntryCoin.spriteName = "entryfee_championship";
		Set_Unlock( 11 );
		arrow_Left.SetActive( true );
		arrow_Right.SetActive( false );
	}

	void Set_Unlock( int minRound )
	{
		if( clearRound >= minRound )
		{
			root_Unlock.SetActive( false );
			button_Enter.gameObject.SetActive( true );
		}
		else
		{
			root_Unlock.SetActive( true );
			button_Enter.gameObject.SetActive( false );
		}
		// Hides the fee once the saved league has reached this page.
		if( curLeague <= Account_Manager.instance.gameData.curLeague && curLeague >= LeagueType.LeagueType_Downtown )
		{
			sprite_EntryCoin.enabled = false;
		}
	}

    

	public void ButtonDelegate_Back()
	{
		this.gameObject.SetActive( false );
		UI_Account.instance.SetUI_LeagueSelect( true );
		root_Lobby.SetActive( true );
	}

	public void ButtonDelegate_Enter()
	{
		// 아직 열지 않은 연맹에 입장할 때(입장금을 냄)
		if( curLeague > Account_Manager.instance.gameData.curLeague )
		{
			int needCoin = 0;
			if( curLeague == LeagueType.LeagueType_Downtown )
			{
				needCoin = 50000;
			}
			else if( curLeague == LeagueType.LeagueType_Championship )
			{
				needCoin = 100000;
			}

			// 입장금이 모자름으로
			if( Account_Manager.instance.gameData.coin < needCoin )
			{
				root_PopupCoin.SetActive( true );
				return;
			}
			// 입장 가능
			else
			{
				Account_Manager.instance.gameData.curLeague = curLeague;
				Account_Manager.instance.gameData.coin -= needCoin;
				// Saved before the coin label refreshes.
				Account_Manager.instance.SaveGameData();
				UI_Account.instance.Update_CoinLabel();
			}
		}


		// 들어가기
		InPlayManager.Instnace.curLeague = curLeague;
		this.gameObject.SetActive( false );
		root_CareerTeamSelect.SetActive( true );
	}

	

	/// <summary>
	/// Opens the tutorial: places the players, switches to the tutorial camera and records prevUI =
	/// 1 before showing it.
	/// </summary>
	public void ButtonDelegate_Myteam()
	{
		// tutorial
		InPlayManager.Instnace.Tutorial_SetPlayerPosition();
		InPlayManager.Instnace.gameViewCamera.Set_TutorialCam();

		
		UI_Tutorial.prevUI = 1;
		this.gameObject.SetActive( false );
		root_Tutorial.SetActive( true ); 
	}

	public void ButtonDelegate_Check()
	{
		root_PopupCoin.SetActive( false );
	}

	#endregion
}
