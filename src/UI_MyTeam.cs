/*
 * Shows the saved team's guard, forward and center cards with ability bars, and routes to the
 * skill-up screen or a full data reset. UIInfo_MyTeamPlayer groups one card's sprites. OnEnable
 * caches the account data, sizes each card, switches to the my-team camera and hides player
 * rendering, all of which ButtonDelegate_Back undoes. The static prevUIRoot lets a caller choose
 * where Back returns, and it is cleared after each Back.
 */
using UnityEngine;

[System.Serializable]
public class UIInfo_MyTeamPlayer
{
	public UISprite		sprite_Red;
	public UISprite		sprite_Blue;
	public UISprite		sprite_Speed;
	public UISprite		sprite_Block;
	public UISprite		sprite_Steal;
	public UISprite		sprite_Shoot;
	public UISprite		sprite_Rebound;
	public UISprite		sprite_Agility;
}
public class UI_MyTeam : MonoBehaviour 
{
	/// <summary>
	/// When null, Back chooses between league select and the lobby using isMyteam.
	/// </summary>
	public static GameObject prevUIRoot = null;
	public GameObject root_Lobby;
	public GameObject root_LeagueSelect;
	public UI_SkillUp root_SkillUp;
	
	public UIInfo_MyTeamPlayer info_Guard;
	public UIInfo_MyTeamPlayer info_Forward;
	public UIInfo_MyTeamPlayer info_Center;

	private Account_GameData data;

	public GameObject root_ResetPopup;


	void OnEnable()
	{
		data = Account_Manager.instance.gameData;
		Init_Card( info_Guard , data.abilitySet.guard );
		Init_Card( info_Forward , data.abilitySet.forward );
		Init_Card( info_Center , data.abilitySet.center );

		InPlayManager.Instnace.gameViewCamera.Set_MyTeamCam();

		InPlayManager.Instnace.Set_PlayerRenderingSig( false);

		root_ResetPopup.SetActive( false );
	}

	void OnDisable()
	{
		data = null;
	}

	#region Button

	public void ButtonDelegate_Back()
	{
		this.gameObject.SetActive( false );

		if( prevUIRoot != null )
		{
			prevUIRoot.SetActive( true );
		}
		else
		{
			// Reached through the lobby's my-team shortcut: clears the flag, switches to career
			// mode and opens league select.
			if( InPlayManager.isMyteam )
			{
				InPlayManager.isMyteam = false;
				InPlayManager.Instnace.gameMode = StateDictionary.GameModeState.CAREER;
				root_LeagueSelect.SetActive( true );
			}
			else
			{
				root_Lobby.SetActive( true );
			}
		}
		prevUIRoot = null;

		InPlayManager.Instnace.gameViewCamera.Set_LobbyCam();
		
		InPlayManager.Instnace.Set_PlayerRenderingSig( true );
	}

	// card init
	void Init_Card( UIInfo_MyTeamPlayer info , PlayerAbilityInfo ability )
	{
		// Only SOUTH_TEAM shows red; any other team id shows blue.
		if( data.myTeamID == StateDictionary.TeamID.SOUTH_TEAM )
		{
			info.sprite_Red.enabled = true;
			info.sprite_Blue.enabled = false;
		}
		else
		{
			info.sprite_Red.enabled = false;
			info.sprite_Blue.enabled = true;
		}

		// Each bar is 14 px per level of base plus upgrade; for example, speedLevel 2 plus
		// speedUiLevel 3 gives 70 px.
		info.sprite_Speed.width = 14 * ( ability.speedLevel + ability.speedUiLevel );
		info.sprite_Block.width = 14 * ( ability.blockLevel + ability.blockUiLevel );
		info.sprite_Steal.width = 14 * ( ability.stealLevel + ability.stealUiLevel );
		info.sprite_Shoot.width = 14 * ( ability.shootLevel + ability.shootUiLevel );
		info.sprite_Rebound.width = 14 * ( ability.reboundLevel + ability.reboundUiLevel );
		info.sprite_Agility.width = 14 * ( ability.agilityLevel + ability.agilityUiLevel );
	}

	public void ButtonDelegate_SkillGuard()
	{
		// Card index is (team id − 1) × 3 plus the slot, so team id 2's forward uses 4.
		// Set_InitInfo must come before SetActive because UI_SkillUp.OnEnable reads these values.
		root_SkillUp.Set_InitInfo( ( ( int )data.myTeamID - 1 ) * 3 + 0 , data.abilitySet.guard );
		root_SkillUp.gameObject.SetActive( true );
		
		this.gameObject.SetActive( false );
	}
	public void ButtonDelegate_SkillForward()
	{
		root_SkillUp.Set_InitInfo( ( ( int )data.myTeamID - 1  ) * 3 + 1 , data.abilitySet.forward );
		root_SkillUp.gameObject.SetActive( true );
		
		this.gameObject.SetActive( false );
	}
	public void ButtonDelegate_SkillCenter()
	{
		root_SkillUp.Set_InitInfo( ( ( int )data.myTeamID - 1 ) * 3 + 2 , data.abilitySet.center );
		root_SkillUp.gameObject.SetActive( true );
		
		this.gameObject.SetActive( false );
	}

	public void ButtonDelegate_Reset()
	{
		root_ResetPopup.SetActive( true );
	}

	public void ButtonDelegate_ResetYes()
	{
		root_ResetPopup.SetActive( false );
		// Replaces all game data with a fresh instance and saves it. Back then runs with
		// prevUIRoot null and isMyteam false, so it returns to the lobby.
		Account_Manager.instance.gameData = new Account_GameData();
		Account_Manager.instance.SaveGameData();

		UI_Account.instance.Update_CoinLabel();

		prevUIRoot = null;
		InPlayManager.isMyteam = false;
		ButtonDelegate_Back();
	}



	public void ButtonDelegate_ResetNo()
	{
		root_ResetPopup.SetActive( false );
	}


	#endregion
}
