/*
 * Runs the lobby screen. On start it sets the language and sound button, plays lobby music unless
 * restarting, and jumps to a sub-screen when static flags on InPlayManager or GameLogic_Shotderby
 * ask for it. Buttons switch screens by deactivating this object and activating a sibling root,
 * storing the game mode on InPlayManager first. enableButtonFromSplash blocks the play and
 * tutorial buttons for half a second.
 */
using UnityEngine;

public class UI_Lobby : MonoBehaviour {

	public GameObject root_MyTeamSelect;
	public GameObject root_SingleTeamSelect;
	public GameObject root_LeagueSelect;
	public GameObject root_Tutorial;
	public GameObject root_PopupSelectPlay;
	public GameObject root_MyTeam;
	public GameObject root_ShotDerby;
	public GameObject root_PopupCheckCareer;
	public GameObject root_PopupNeedSign;
	public GameObject black_BeforeLogin;

	public UIButton button_Sound;
	public UIButton button_Language;

	/// <summary>
	/// Realtime mark used by the half-second button guard.
	/// </summary>
	float enableButtonFromSplash = 0;

	void Awake()
	{
		Debug.Log("UILobby====Awake");
		// Runs the Android plugin call before Start.
		SHOWXaaa();
	}

	void Start () 
	{
		Resources.UnloadUnusedAssets ();
		Start_UI();
	}

	void Start_UI()
	{
		Localization.language = "English";

		// Defaults to 1 when unset; only the button sprite reflects it here.
		float vol = PlayerPrefs.GetFloat("Sound", 1f);
		SetSoundButton( vol );

		if( InPlayManager.isReStart == false )
		{
			Sound_Manager.PlaySound_LobbyBGM();
		}



		// 플레이 모드에서 바로가기들
		if( InPlayManager.isReStart )
		{
			ButtonDelegate_Play();
		}
		else if( InPlayManager.isMyteam )
		{
			ButtonDelegate_MyTeam();
		}
		else if( InPlayManager.isNext )
		{
			ButtonDelegate_CareerPlay();
		}
		else if( GameLogic_Shotderby.isRestart || GameLogic_Shotderby.isShotderbyUI || GameLogic_Shotderby.isMultiRestart )
		{
			ButtonDelegate_ShotDerby();
		}

		// Recorded after the shortcuts; the restart route in ButtonDelegate_Play returns before
		// the guard is checked.
		enableButtonFromSplash = Time.realtimeSinceStartup;
	}



	#region Button

	void ButtonDelegate_Play()
	{
		// 플레이 화면 복귀에의한 바로가기 처리
		if( InPlayManager.isReStart )
		{
			// Dispatches on restartGameMode, then resets it to NONE so the shortcut runs once;
			// other modes just reset it.
			if( InPlayManager.restartGameMode == StateDictionary.GameModeState.SINGLE )
			{
				ButtonDelegate_SinglePlay();
			}
			else if( InPlayManager.restartGameMode == StateDictionary.GameModeState.CAREER )
			{
				ButtonDelegate_CareerPlay();
			}
			InPlayManager.restartGameMode = StateDictionary.GameModeState.NONE;
			return;
		}



		// After Splash
		if( Time.realtimeSinceStartup - enableButtonFromSplash <= 0.5f ) return;



		// open popup game mode
		root_PopupSelectPlay.SetActive( true );
	}

	public void ButtonDelegate_MyTeam()
	{
		// check my team
		if( Account_Manager.instance.gameData.myTeamID == StateDictionary.TeamID.NONE )
		{
			InPlayManager.isMyteam = false;
			root_PopupCheckCareer.SetActive( true );
		}
		else
		{
			this.gameObject.SetActive( false );
			root_MyTeam.SetActive( true );
		}
	}

	public void ButtonDelegate_Close()
	{
		root_PopupSelectPlay.SetActive( false );
	}

	public void ButtonDelegate_SinglePlay()
	{
		InPlayManager.Instnace.gameMode = StateDictionary.GameModeState.SINGLE;
		root_PopupSelectPlay.SetActive( false );	
		this.gameObject.SetActive( false );
		// open single select
		root_SingleTeamSelect.SetActive( true );
	}
	
	public void ButtonDelegate_CareerPlay()
	{
		InPlayManager.Instnace.gameMode = StateDictionary.GameModeState.CAREER;
		root_PopupSelectPlay.SetActive( false );	
		this.gameObject.SetActive( false );
		// open career play
		if( Account_Manager.instance.gameData.myTeamID == StateDictionary.TeamID.NONE )
		{
			root_MyTeamSelect.SetActive( true );
		}
		else
		{
			root_LeagueSelect.SetActive( true );
		}
	}

	public void ButtonDelegate_ShotDerby()
	{
		root_PopupSelectPlay.SetActive( false );	
		this.gameObject.SetActive( false );
		// open shot derby
		root_ShotDerby.SetActive( true );
	}

	public void ButtonDelegate_CheckCareer()
	{
		root_PopupCheckCareer.SetActive(false);
	}

	public void ButtonDelegate_NeedSign()
	{
		root_PopupNeedSign.SetActive(false);
		black_BeforeLogin.SetActive(true);
		
		// 1. login gpgs
		Account_Manager.instance.Login( AccountType.AccountType_GPGS, (bool success)=>{
			
			// 2. SCENE
			if (success) {
				Application.LoadLevel ("2. Game");
			} else {
				black_BeforeLogin.SetActive( false );
			}			
		});
	}

	public void ButtonDelegate_Sound()
	{
		float vol = PlayerPrefs.GetFloat("Sound", 1f);
		// Toggle: any positive volume shows off, and 0 shows on; this method writes no PlayerPrefs
		// itself and calls Sound_Manager.SwitchVolume_All afterwards.
		if( vol > 0 )
		{
			SetSoundButton( 0 );
		}
		else
		{
			SetSoundButton( 1f );
		}

		Sound_Manager.SwitchVolume_All();
	}

	void SetSoundButton( float vol )
	{
		if( vol > 0 ) {
			button_Sound.normalSprite = "btn_sound_on";
		} else {
			button_Sound.normalSprite = "btn_sound_off";
		}
	}

	public void ButtonDelegate_Tutorial()
	{
		// Uses the same half-second guard, then opens the more-coin flow through UI_Account.
		if( Time.realtimeSinceStartup - enableButtonFromSplash <= 0.5f ) return;
		UI_Account.instance.ButtonDelegate_MoreCoin();
	}

	public void ButtonDelegate_GameDataInit()
	{
	}

	#endregion



	// Android Plug in
	public AndroidJavaClass LJC;
	public AndroidJavaObject LJO;
	
	
	
	void OnEnable()
	{
		Debug.Log("UILobbyOnEnable");
	}

	public void SHOWXaaa()
	{
		// Fetches the current activity through UnityPlayer and calls the named Java method on it.
		LJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		LJO = LJC.GetStatic<AndroidJavaObject>("currentActivity");
		if (LJO != null)
		{
			LJO.Call("ShowXTADS");
		}
	}

}
