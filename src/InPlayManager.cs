/*
 * Runs one basketball match scene. Awake links the ball, goals, zone system and every entry of the
 * player array to this manager, then sorts the players into the north and south teams by teamID
 * and position, setting playState to ERROR on each missing reference. Start places players for the
 * tip-off and localizes two labels from the device locale. GameStart applies difficulty, loads
 * team models and passes control to gameLogic, while Court_Change swaps sides and scores mid-game.
 * GameFinish ranks the two hoops, computes a coin reward and starts the result camera, and static
 * fields keep restart and next-round settings across scene reloads.
 */
using UnityEngine;
using System.Collections.Generic;
using GoogleMobileAds.Api; 

public partial class InPlayManager : MonoBehaviour
{
	private InterstitialAd interstitial; 
	private InterstitialAd intro_interstitial; 
	
	/// <summary>
	/// Awake assigns this, so it points at the most recently woken manager and lets other scripts
	/// reach it without a reference.
	/// </summary>
	public static InPlayManager Instnace;
	
	public UILabel title_text;
	public UILabel play_text;
	
    /// <summary>
    /// Indexed by lan_index, so the order must match SetLanguage: 0 English through 11 Spanish,
    /// twelve entries, the same as title_string.
    /// </summary>
    private string[] start_string = {
        "PLAY",
        "تشغيل",
        "开始",
        "開始",
        "Jouer",
        "Spielen",
        "प्रारंभ",
        "Gioca",
        "プレイ",
        "게임시작",
        "Игра́ть",
        "Jugar"
    };
	
    /// <summary>
    /// Uses the same twelve-slot language order as start_string, so both labels change together
    /// from one lan_index.
    /// </summary>
    private string[] title_string = {
        "FREE STYLE",
        "نمط الحرة",
        "自由式",
        "自由式",
        "FREE STYLE",
        "FREE STYLE",
        "फ्री स्टाइल",
        "STILE LIBERO",
        "フリースタイル",
        "프리스타일",
        "Свободный стиль",
        "Estilo libre"
    };
	
	private string language;
	/// <summary>
	/// Stays 0 until SetLanguage runs in Start, and 0 is also the fallback for any unrecognized
	/// locale.
	/// </summary>
	private int lan_index;
	
    public bool enableThrow = true;
	
	public StateDictionary.PlayState playState;
	
	public ZoneSystem zoneSystem;
	public Team north;
	public Team south;
    public Team userTeam;
	public GoalHoop northGoal;
	public GoalHoop southGoal;
	
	public PlayerInfo ballOwner;	// current ball owner

	public Transform northThrowIn;
	public Transform southThrowIn;
	
	/// <summary>
	/// Keeps the inspector-assigned throw-in points from Awake, so Court_SetTeamInfo can swap
	/// northThrowIn and southThrowIn any number of times and still restore the originals.
	/// </summary>
	private Transform saveNorthThrowIn;
	private Transform saveSouthThrowIn;
    /// <summary>
    /// In single mode this is passed by ref to LoadCharacter_Single, so after GameStart its value
    /// comes from that call rather than from this default.
    /// </summary>
    public StateDictionary.TeamID userTeamID = StateDictionary.TeamID.NORTH_TEAM;

	public PlayerInfo[] player;
	public BasketBall ball;
	public Vector3 jumpBallLaunchVelocity;
    public bool showDebugMode = false;
    public bool enableGameTimer = false;
    public bool isPlayingSpecialShootAni = false;

	[HideInInspector]
	public StateDictionary.LeagueType curLeague;

    [HideInInspector]
    public StateDictionary.GameModeState gameMode = StateDictionary.GameModeState.SINGLE;
    [HideInInspector]
    public int curPlayRound = 1;
    [HideInInspector]
    public int remainedGameTime;
	
	// debug
	int numberOfNorthPlayers = 0;
	/// <summary>
	/// Counted in Awake's first player pass and used to size each team's player array before the
	/// second pass fills it.
	/// </summary>
	int numberOfSouthPlayer = 0;
	int numberOfPlayers = 0;
    public CameraControl gameViewCamera;
    public GameObject root_ExitPopUp;
    public UI_InGame root_InGameUI;
	
	[HideInInspector]
	public string teamName_Me;
	[HideInInspector]
	public string teamName_Enemy;
	/// <summary>
	/// These statics outlive Application.LoadLevel; GameReStart writes isReStart, restartRound,
	/// restartGameMode and restartLeague just before reloading the scene.
	/// </summary>
	public static bool isReStart = false;
	public static int nextRound = -1;
	public static bool isNext = false;
	public static StateDictionary.LeagueType nextLeague;
	public Material mat_SelectedPlayer;
	public static StateDictionary.DifficultMode difficultMode = StateDictionary.DifficultMode.Easy;
	public static StateDictionary.GameModeState restartGameMode = StateDictionary.GameModeState.SINGLE;
	public static bool isMyteam = false;
	public static StateDictionary.TeamID reStartTeamID;
	public static int restartRound = 1;
	public static StateDictionary.LeagueType restartLeague;
	
	//Light
	public GameObject root_Light;
	
	[HideInInspector]
	public int userScore = 0;
	[HideInInspector]
	public int enemyScore = 0;
	
	public GameRule gameRule;
	public GameLogic gameLogic;
	public DifficultTable difficultTable;
	
	/// <summary>
	/// Used as quaterMultiplylist[quaterCount-1] in Calcu_BasicRewardCoin, so it must stay between
	/// 1 and 4.
	/// </summary>
	public static int quaterCount = 1;
	
	public GameObject deActive_North;
	public GameObject deActive_South;
	
	public GameObject fence_North;
	public GameObject fence_South;
	
	public MeshRenderer backboard_North;
	public MeshRenderer backboard_South; 
	
	public Material standTransMat;
	public Material standNormalMat;
	
	public MeshRenderer fieldMat;
	
	/// <summary>
	/// Court_Change toggles this between the two teams; SOUTH selects the first branch of
	/// Court_SetTeamInfo's scenery setup and NORTH the second.
	/// </summary>
	public StateDictionary.TeamID curUserTeamGoal;
	
	public Transform pos_BackBoard;
	
	private GameObject createdExitPopUp;
	[HideInInspector]
	public bool isShowingExitPopUp = false;
	[HideInInspector]
	public bool isShowingPausePopUp = false;
	
    static Dictionary<string, int> languageIndexByCode = new Dictionary<string, int>
	{
		{"en", 0},
		{"ar", 1},
		{"zh_CN", 2},
		{"zh_TW", 3},
		{"fr", 4},
		{"de", 5},
		{"hi", 6},
		{"it", 7},
		{"ja", 8},
		{"ko", 9},
		{"ru", 10},
		{"es", 11},
	}; 
	
	/// <summary>
	/// Maps a locale code to an index into the label arrays, for example "ko" gives 9; Chinese
	/// needs the full "zh_CN" or "zh_TW" form, and any other code, including plain "zh", falls back
	/// to 0.
	/// </summary>
	private void SetLanguage( string lan )
	{
		switch (lan)
		{
			case "en":
			lan_index = 0;
			break;	
			case "ar":
			lan_index = 1;
			break;
			case "zh_CN":
			lan_index = 2;
			break;
			case "zh_TW":
			lan_index = 3;
			break;
			case "fr":
			lan_index = 4;
			break;	
			case "de":
			lan_index = 5;
			break;
			case "hi":
			lan_index = 6;
			break;
			case "it":
			lan_index = 7;
			break;
			case "ja":
			lan_index = 8;
			break;
			case "ko":
			lan_index = 9;
			break;
			case "ru":
			lan_index = 10;
			break;
			case "es":
			lan_index = 11;
			break;
			default:
			lan_index = 0;
			break;
		}
	}
	
	void Awake()
	{
		// Stops the device screen from dimming or locking during a match.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Instnace = this;
		
		// some error checking
		playState = StateDictionary.PlayState.LOADING;
		
		// A failed check only sets ERROR and logs it; Awake still runs on and dereferences these
		// fields below.
		if (!north) { Debug.LogError("InPlayManager : North team is null."); playState = StateDictionary.PlayState.ERROR; }
		if (!south) { Debug.LogError("InPlayManager : South team is null."); playState = StateDictionary.PlayState.ERROR; }
		if (!northGoal) { Debug.LogError("InPlayManager : North Goal is null."); playState = StateDictionary.PlayState.ERROR; }
		if (!southGoal) { Debug.LogError("InPlayManager : South Goal is null."); playState = StateDictionary.PlayState.ERROR; }
		if (!zoneSystem) { Debug.LogError("InPlayManager : zoneSystem is null."); playState = StateDictionary.PlayState.ERROR; }
		if (!ball) { Debug.LogError("InPlayManager : ball is null."); playState = StateDictionary.PlayState.ERROR; }
		if (player == null) { Debug.LogError("InPlayManager : player is null."); playState = StateDictionary.PlayState.ERROR; }
		
		ball.inPlay = this;
		zoneSystem.inPlay = this;
		northGoal.inPlay = this;
		northGoal.ball = ball;
		southGoal.inPlay = this;
		southGoal.ball = ball;
		north.inPlay = this;
        north.team = StateDictionary.TeamID.NORTH_TEAM;
		south.inPlay = this;
		south.team = StateDictionary.TeamID.SOUTH_TEAM;
		north.enemyTeam = south;
		south.enemyTeam = north;
		
		saveNorthThrowIn = northThrowIn;
		saveSouthThrowIn = southThrowIn;
		
		
		// process each player
		numberOfPlayers = player.Length;
		// Fewer than two entries marks ERROR, but every entry is still wired in the loops that
		// follow.
		if (numberOfPlayers < 2) 
		{
			Debug.LogError("InPlayManager : At least, two players are necessary. current = " + player.Length);
			playState = StateDictionary.PlayState.ERROR;
		}
		// First pass: gives each player its shared references, reparents it under its team's
		// transform and counts it per team; a player whose teamID is neither team is wired but
		// joins no roster.
		for (int i = 0; i < numberOfPlayers; i++)
		{
			player[i].inPlay = this;
			player[i].ball = ball;
			player[i].zoneSystem = zoneSystem;
            if (player[i].teamID == StateDictionary.TeamID.NORTH_TEAM)
			{
				player[i].team = north;
				player[i].gameObject.transform.parent = player[i].team.transform;
				numberOfNorthPlayers++;
			}
            if (player[i].teamID == StateDictionary.TeamID.SOUTH_TEAM)
			{
				player[i].team = south;
				player[i].gameObject.transform.parent = player[i].team.transform;
				numberOfSouthPlayer++;
			}
		}
		// team player list
		north.player = new PlayerInfo[numberOfNorthPlayers];
		south.player = new PlayerInfo[numberOfSouthPlayer];
		int northIndex = 0;
		int southIndex = 0;
		// Second pass fills the rosters in array order and sets the guard, forward and center
		// slots; if two players share a position, the later one keeps the slot, and an unknown
		// position sets ERROR.
		for (int i = 0; i < numberOfPlayers; i++)
		{
            if (player[i].teamID == StateDictionary.TeamID.NORTH_TEAM)
			{
				north.player[northIndex++] = player[i];
				switch (player[i].playerPosition)
				{
				case StateDictionary.PlayerPosition.GUARD: north.guard = player[i]; break;
				case StateDictionary.PlayerPosition.FORWARD: north.forward = player[i]; break;
				case StateDictionary.PlayerPosition.CENTER: north.center = player[i]; break;
				default: 
                    Debug.LogError("InPlayManager : UNKNWO POSITION : " + player[i].playerPosition + " @ " + player[i]);
                    playState = StateDictionary.PlayState.ERROR;
					break;
				}
			}
            if (player[i].teamID == StateDictionary.TeamID.SOUTH_TEAM)
			{
				south.player[southIndex++] = player[i];
				switch (player[i].playerPosition)
				{
				case StateDictionary.PlayerPosition.GUARD: south.guard = player[i]; break;
				case StateDictionary.PlayerPosition.FORWARD: south.forward = player[i]; break;
				case StateDictionary.PlayerPosition.CENTER: south.center = player[i]; break;
				default: 
                    Debug.LogError("InPlayManager : UNKNWO POSITION : " + player[i].playerPosition + " @ " + player[i]);
                    playState = StateDictionary.PlayState.ERROR;
					break;
				}
			}
		}
		north.LostBall();
		south.LostBall();
	}
	
	/// <summary>
	/// Clears the receiver flag on every player in both rosters, so it needs Awake to have built
	/// north.player and south.player.
	/// </summary>
	public void UnCheck_Receiver()
	{
		for( int i=0; i<north.player.Length; i++ )
		{
			north.player[i].amIreceiver = false;
		}
		for( int i=0; i<south.player.Length; i++ )
		{
			south.player[i].amIreceiver = false;
		}
	}
	
	/// <summary>
	/// Players go to their tip-off spots first; the labels are then set from the Java default
	/// Locale through the Android bridge.
	/// </summary>
	void Start()
	{
		GameStart_SetPlayerPosition();
		AndroidJavaObject locale = new AndroidJavaClass("java/util/Locale").CallStatic<AndroidJavaObject>("getDefault");
		language = locale.Call<string>("getLanguage");
		// getLanguage alone can't tell simplified from traditional Chinese, so for "zh" the full
		// toString form such as "zh_TW" is used; a form like "zh_HK" matches no case and gets
		// index 0.
		if(language == "zh")
		{
			string phoneLanguage = locale.Call<string>("toString");
		
			SetLanguage( phoneLanguage );
		}else
		{
			SetLanguage( language );
		}
		
		title_text.text = title_string[lan_index];
		play_text.text = start_string[lan_index];
	}
	
	/// <summary>
	/// Difficulty and abilities are set before the models load, and gameLogic starts last;
	/// reStartTeamID records the side the user started on.
	/// </summary>
	public void GameStart()
	{
		View_intro_inter_ad();
		
		isReStart = false;
		reStartTeamID = userTeamID;
		
		GameStart_SetTeamInfo();
		GameStart_SetPlayerModel();
		gameLogic.GameStart();
	}
	
	/// <summary>
	/// Court_SetTeamInfo runs after loading because, in single mode, the loader may change
	/// userTeamID and curUserTeamGoal by ref. In career mode the user always loads on south and the
	/// north opponent depends on league and round; a league matching none of the three leaves
	/// north's model unloaded.
	/// </summary>
	void GameStart_SetPlayerModel()
	{
        if (this.gameMode == StateDictionary.GameModeState.SINGLE)
        {
            Player_ModelResources.LoadCharacter_Single(this.south, this.north, ref teamName_Me, ref teamName_Enemy, ref userTeamID, ref curUserTeamGoal);
            Court_SetTeamInfo();
            gameViewCamera.Set_Trans();
        }else
        {
        	Player_ModelResources.LoadCharacter_CarrerUser(this.south, ref teamName_Me);
        	if(this.curLeague == StateDictionary.LeagueType.LeagueType_Village) 
        	{
        		Player_ModelResources.LoadCharacter_CarrerVillage(this.north, this.curPlayRound, ref teamName_Enemy);
        	}else if(this.curLeague == StateDictionary.LeagueType.LeagueType_Downtown) 
        	{
        		Player_ModelResources.LoadCharacter_CarrerDowntown(this.north, this.curPlayRound, ref teamName_Enemy);
        	}else if(this.curLeague == StateDictionary.LeagueType.LeagueType_Championship) 
        	{
        		Player_ModelResources.LoadCharacter_CarrerChampion(this.north, this.curPlayRound, ref teamName_Enemy);
        	}
        	
        	Court_SetTeamInfo();
            gameViewCamera.Set_Trans();
        }
	}
	
	/// <summary>
	/// Shows or hides each player by toggling the first SkinnedMeshRenderer found among its
	/// children; players with none are skipped.
	/// </summary>
	public void Set_PlayerRenderingSig( bool sig ) 
	{
		for( int i=0; i<north.player.Length; i++ )
		{
			SkinnedMeshRenderer renderer = north.player[i].GetComponentInChildren<SkinnedMeshRenderer>();
			if( renderer != null )
			{
				renderer.enabled = sig;
			}
		}
		for( int i=0; i<south.player.Length; i++ )
		{
			SkinnedMeshRenderer renderer = south.player[i].GetComponentInChildren<SkinnedMeshRenderer>();
			if( renderer != null )
			{
				renderer.enabled = sig;
			}
		}
	}
	
	/// <summary>
	/// Saves the current round, mode and league into statics and reloads the game scene; isReStart
	/// tells the next load that this is a restart.
	/// </summary>
	public void GameReStart()
	{
		isReStart = true;
		restartRound = curPlayRound;
		restartGameMode = gameMode;
		restartLeague = curLeague;
		Application.LoadLevel( "2. Game" );
	}
	
	public void GameFinish()
	{
		View_inter_ad();
		
		GoalHoop winGoalHoop, loseGoalHoop;
		bool draw = false;
		// winGoalHoop is the hoop with the higher score. On a tie it becomes the hoop whose team
		// equals userTeamID and draw is set, so a tie always falls to the second branch of the
		// result check below.
		if (northGoal.score > southGoal.score)
		{
			winGoalHoop = northGoal;
			loseGoalHoop = southGoal;
		}
		else if (northGoal.score < southGoal.score)
		{
			winGoalHoop = southGoal;
			loseGoalHoop = northGoal;
		}
		else // draw
		{
			if (userTeamID == StateDictionary.TeamID.SOUTH_TEAM)
			{
				if (northGoal.team == StateDictionary.TeamID.SOUTH_TEAM)
				{
					winGoalHoop = northGoal;
					loseGoalHoop = southGoal;
				}
				else
				{
					winGoalHoop = southGoal;
					loseGoalHoop = northGoal;
				}
			}
			else // user is north team
			{
				if (northGoal.team == StateDictionary.TeamID.NORTH_TEAM)
				{
					winGoalHoop = northGoal;
					loseGoalHoop = southGoal;
				}
				else
				{
					winGoalHoop = southGoal;
					loseGoalHoop = northGoal;
				}
			}
			draw = true;
		}
		// The team recorded on winGoalHoop is passed false and the other team true; a team value
		// that is neither leaves both teams without a GameFinish call.
		if (winGoalHoop.team == StateDictionary.TeamID.NORTH_TEAM)
		{
			south.GameFinish(true);
			north.GameFinish(false);
		}
		else if (winGoalHoop.team == StateDictionary.TeamID.SOUTH_TEAM)
		{
			south.GameFinish(false);
			north.GameFinish(true);
		}
		
		ball.Set_GameFinish();
		UI_GameEvent.Instance.enableEvent = false;
		root_InGameUI.HideUI_WhenResult();
		
		// In both branches userScore comes from the hoop whose team is not userTeamID. Example:
		// north hoop tagged NORTH scores 12, south hoop tagged SOUTH scores 8, user NORTH, so
		// userScore is 8, enemyScore 12 and the first argument is false.
		if( userTeamID != winGoalHoop.team )
		{
			userScore = winGoalHoop.score;
			enemyScore = loseGoalHoop.score;
			gameViewCamera.Start_ResultMove(true, draw, Calcu_BasicRewardCoin() );
		}else
		{
			userScore = loseGoalHoop.score;
			enemyScore = winGoalHoop.score;
			gameViewCamera.Start_ResultMove(false, draw, Calcu_BasicRewardCoin() );
		}
	}
	
	/// <summary>
	/// Coins are 200 times a period multiplier taken from quaterCount, times a difficulty factor in
	/// single mode or a round factor in career mode; any other mode, or a difficulty matching none
	/// of the three cases, yields 0.
	/// </summary>
	int Calcu_BasicRewardCoin()
	{
		int hitUnit = 200;
		int totalReward = 0;
		int[] quaterMultiplylist = {1,2,3,4};
		if( this.gameMode == StateDictionary.GameModeState.SINGLE )
		{
			int difficultMultiply = 0;
			if( difficultMode == StateDictionary.DifficultMode.Easy )
			{
				difficultMultiply = 1;
			}else
			if( difficultMode == StateDictionary.DifficultMode.Normal )
			{
				difficultMultiply = 2;
			}else
			if( difficultMode == StateDictionary.DifficultMode.Hard )
			{
				difficultMultiply = 4;
			}
			
			// Example: Normal difficulty with quaterCount 3 gives 200 * 2 * 3 = 1200.
			totalReward = hitUnit * difficultMultiply * quaterMultiplylist[quaterCount-1];
		}else
		if( this.gameMode == StateDictionary.GameModeState.CAREER )
		{
			// Fifteen entries, so curPlayRound must be 1 to 15. Example: round 6 with quaterCount
			// 2 gives 200 * 2 * 5 = 2000 after truncation to int.
			float[] roundMultiplyList = {1.5f,2f,2.5f,3f,3.5f,5f,5.5f,6f,6.5f,7f,10f,11f,12f,13f,14f};
			totalReward = (int)( hitUnit * quaterMultiplylist[quaterCount-1] * roundMultiplyList[curPlayRound-1] );
		}
		return totalReward;
	}
	
	/// <summary>
	/// Resets the user to the south side and south goal before difficulty is applied, so it has to
	/// run before the models load in GameStart.
	/// </summary>
	public void GameStart_SetTeamInfo()
	{
		this.curUserTeamGoal = StateDictionary.TeamID.SOUTH_TEAM;
		this.userTeam = this.south;
		
		
		// Single mode uses fixed levels (2, 8, 15) for the three difficulties, while career mode
		// passes the round number as the level.
		if( this.gameMode == StateDictionary.GameModeState.SINGLE )
		{
			if( difficultMode == StateDictionary.DifficultMode.Easy )
		    {
		        difficultTable.Set_Difficult( north, south, 2 );
		    }else
		    if( difficultMode == StateDictionary.DifficultMode.Normal )
		    {
		        difficultTable.Set_Difficult( north, south, 8 );
		    }else
		    if( difficultMode == StateDictionary.DifficultMode.Hard )
		    {
		        difficultTable.Set_Difficult( north, south, 15 );
		    }
		}else
		{
			this.difficultTable.Set_Difficult(north, south, curPlayRound);
		}
		
		// South gets the saved ability set in every mode, matching GameStart_SetTeamInfo's choice
		// of south as the user team.
		difficultTable.Set_PlayerAbilitySet( south, Account_Manager.instance.gameData.abilitySet );
	}
	
	/// <summary>
	/// Flips which side is the user's goal and swaps the two hoop scores. Court_SetTeamInfo then
	/// retags the hoops, and the swap keeps each total with the same team. Example: north 10, south
	/// 6 becomes north 6, south 10.
	/// </summary>
	public void Court_Change()
	{
		if( curUserTeamGoal == StateDictionary.TeamID.NORTH_TEAM )
		{
			curUserTeamGoal = StateDictionary.TeamID.SOUTH_TEAM;
		}else
		{
			curUserTeamGoal = StateDictionary.TeamID.NORTH_TEAM;
		}
		
		int northScore = northGoal.score;
		northGoal.score = southGoal.score;
		southGoal.score = northScore;
		Court_SetTeamInfo();
	}
	
	void Court_SetTeamInfo()
	{
		// Goals and throw-ins keep their own sides when curUserTeamGoal equals userTeamID and are
		// swapped otherwise; the backboard materials, deactivated objects, fences and light depend
		// only on curUserTeamGoal.
		if( this.curUserTeamGoal == StateDictionary.TeamID.SOUTH_TEAM )
		{
			// normal setting
			if(userTeamID == StateDictionary.TeamID.SOUTH_TEAM)
			{
				north.ourGoal = northGoal.transform;
				north.enemyGoal = southGoal.transform;
				south.ourGoal = southGoal.transform;
				south.enemyGoal = northGoal.transform;
				northGoal.team = StateDictionary.TeamID.NORTH_TEAM;
				southGoal.team = StateDictionary.TeamID.SOUTH_TEAM;
				northThrowIn = saveNorthThrowIn;
				southThrowIn = saveSouthThrowIn;
			}else
			{
				north.ourGoal = southGoal.transform;
				north.enemyGoal = northGoal.transform;
				south.ourGoal = northGoal.transform;
				south.enemyGoal = southGoal.transform;
				northGoal.team = StateDictionary.TeamID.SOUTH_TEAM;
				southGoal.team = StateDictionary.TeamID.NORTH_TEAM;
				northThrowIn = saveSouthThrowIn;
				southThrowIn = saveNorthThrowIn;
			}
			
			backboard_South.material = standTransMat;
			backboard_North.material = standNormalMat;
			
			deActive_South.SetActive(false);
			deActive_North.SetActive(true);
			
			// The fence appears only in Downtown rounds 1 to 7, on the north side here and on the
			// south side in the reverse branch.
			if( curLeague == StateDictionary.LeagueType.LeagueType_Downtown && curPlayRound <= 7 )
			{
				fence_North.SetActive(true);
				fence_South.SetActive(false);
			}else
			{
				fence_North.SetActive(false);
				fence_South.SetActive(false);
			}
			
			// This branch rotates the light 180 degrees around Y, and the reverse branch sets it
			// back to zero.
			root_Light.transform.localEulerAngles = new Vector3(0,180,0);
		}else
		{
			// reverse setting
			if(userTeamID == StateDictionary.TeamID.NORTH_TEAM)
			{
				north.ourGoal = northGoal.transform;
				north.enemyGoal = southGoal.transform;
				south.ourGoal = southGoal.transform;
				south.enemyGoal = northGoal.transform;
				northGoal.team = StateDictionary.TeamID.NORTH_TEAM;
				southGoal.team = StateDictionary.TeamID.SOUTH_TEAM;
				northThrowIn = saveNorthThrowIn;
				southThrowIn = saveSouthThrowIn;
			}else
			{
				north.ourGoal = southGoal.transform;
				north.enemyGoal = northGoal.transform;
				south.ourGoal = northGoal.transform;
				south.enemyGoal = southGoal.transform;
				northGoal.team = StateDictionary.TeamID.SOUTH_TEAM;
				southGoal.team = StateDictionary.TeamID.NORTH_TEAM;
				northThrowIn = saveSouthThrowIn;
				southThrowIn = saveNorthThrowIn;
			}
			
			backboard_South.material = standNormalMat;
			backboard_North.material = standTransMat;
			
			deActive_South.SetActive(true);
			deActive_North.SetActive(false);
			
			if( curLeague == StateDictionary.LeagueType.LeagueType_Downtown && curPlayRound <= 7 )
			{
				fence_North.SetActive(false);
				fence_South.SetActive(true);
			}else
			{
				fence_North.SetActive(false);
				fence_South.SetActive(false);
			}
			
			
			root_Light.transform.localEulerAngles = Vector3.zero;
		}
		
	}
	
	/// <summary>
	/// Marks the team named by userTeamID as user-controlled and gives input to its center; an ID
	/// matching neither team changes nothing.
	/// </summary>
	public void GameStart_SetUserControll()
	{
		Team userTeam = null;
        if (userTeamID == StateDictionary.TeamID.NORTH_TEAM)
		{
			userTeam = north;
		}
        else if (userTeamID == StateDictionary.TeamID.SOUTH_TEAM)
		{
			userTeam = south;
		}
		
		if (userTeam != null)
		{
			userTeam.isUserTeam = true;
			userTeam.Change_UserInput(userTeam.center);
		}
	}
	
	/// <summary>
	/// Tip-off layout: the south positions mirror the north ones through the origin, and every
	/// player turns to face the center spot, where LaunchJumpBall is presumably aimed.
	/// </summary>
	public void GameStart_SetPlayerPosition()
	{
		north.center.movingControl.SetPosition(new Vector3(0f, 0f, 0.6f));
		north.center.transform.LookAt(Vector3.zero);
		
		north.guard.movingControl.SetPosition(new Vector3(0f, 0f, 4f));
		north.guard.transform.LookAt(Vector3.zero);
		
		north.forward.movingControl.SetPosition(new Vector3(3f, 0f, 0f));
		north.forward.transform.LookAt(Vector3.zero);
		
		south.center.movingControl.SetPosition(new Vector3(0f, 0f, -0.6f));
		south.center.transform.LookAt(Vector3.zero);
		
		south.guard.movingControl.SetPosition(new Vector3(0f, 0f, -4f));
		south.guard.transform.LookAt(Vector3.zero);
		
		south.forward.movingControl.SetPosition(new Vector3(-3f, 0f, 0f));
		south.forward.transform.LookAt(Vector3.zero);
	}
	public void Tutorial_SetPlayerPosition()
	{
		// All three south players move out to z = 10, while the north players take fixed tutorial
		// spots; the guard faces a fixed point on the negative z axis instead of the origin.
		south.center.movingControl.SetPosition(new Vector3(0f, 0f, 10f));
		
		south.guard.movingControl.SetPosition(new Vector3(0f, 0f, 10f));
		
		south.forward.movingControl.SetPosition(new Vector3(-3f, 0f, 10f));
		
		north.center.movingControl.SetPosition(new Vector3(5.187614f,0f,-11.6721f));
		north.center.transform.LookAt(Vector3.zero);
		
		north.guard.movingControl.SetPosition(new Vector3(0.7604592f,0f,-5.18764f));
		north.guard.transform.LookAt(new Vector3(0f, 0f, -15.675f));
		
		north.forward.movingControl.SetPosition(new Vector3(-0.5460379f,0f,-10.53487f));
		north.forward.transform.LookAt(Vector3.zero);
	}
	
	
	void Update()
	{		
		// On Android the back button arrives as KeyCode.Escape, so it opens the exit popup too.
		if( Input.GetKeyDown(KeyCode.Escape) )
		{
            Show_ExitPopUp();
		}
	}
	
	public void Update_Score(StateDictionary.TeamID team, int score)
	{
		// North scores go to the red display; any other team value goes to blue.
		if (team == StateDictionary.TeamID.NORTH_TEAM)
		{
			root_InGameUI.GameInfo_RedScore( score );
		}
		else
		{
			root_InGameUI.GameInfo_BlueScore( score );
		}
	}
    
    public void Show_ExitPopUp()
    {
        // While a live popup instance exists, repeated calls do nothing; Unity's == null also
        // reports a destroyed popup as null, so a new one can be created after it is closed.
        if( createdExitPopUp == null )
        {
            createdExitPopUp = Object.Instantiate(root_ExitPopUp) as GameObject;
            createdExitPopUp.transform.parent = UICamera.mainCamera.transform;
            // The prefab's world position is reused as the local offset under the UI camera, and
            // scale is reset because reparenting can change it.
            createdExitPopUp.transform.localPosition = root_ExitPopUp.transform.position;
            createdExitPopUp.transform.localScale = Vector3.one;
        }
    }
	
	void OnApplicationPause( bool pauseStatus )
	{
		if ( pauseStatus ) 
		{
			if (!Account_Manager.instance.isShowingGPGSUI) 
			{
			}else
			{
				
			}
			
		} 
		else
		{
			// On resume, clears the flag marking the Play Games UI as open; the paused branch
			// takes no action.
			if (Account_Manager.instance.isShowingGPGSUI) 
			{
				Account_Manager.instance.isShowingGPGSUI = false;
			}
			
		} 	
		
	}
	
	public void LaunchJumpBall(Vector3 position)
	{
		// The height is forced to 2 whatever was passed. Example: (1, 0, 3) puts the ball at (1,
		// 2, 3) before gravity and jumpBallLaunchVelocity take over.
		position.y = 2f;
		ball.transform.position = position;
		ball.rigidbody.useGravity = true;
		ball.rigidbody.velocity = jumpBallLaunchVelocity;
		
		ball.state = StateDictionary.BallState.JUMP_BALL;
		playState = StateDictionary.PlayState.PLAY;
	}
}
