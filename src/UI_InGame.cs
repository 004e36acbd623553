using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

#if UNITY_ANDROID
using GooglePlayGames;
using GooglePlayGames.BasicApi;
#endif



using UnityEngine.Advertisements;

public class UI_InGame : MonoBehaviour {
	public static UI_InGame instance;
	ShowOptions _ShowOpt = new ShowOptions ();
	public string iosGameId = "YOUR_UNITY_ADS_GAME_ID";
	public string androidGameId = "YOUR_UNITY_ADS_GAME_ID";
	public bool enableTestMode = true;
	
	//UnityAds
#if UNITY_ANDROID
	public UIButton sprite_A;//Normal Makbogi
	public UIButton sprite_B;//Normal Pass
	public UIButton sprite_C; //Normal Shoot
#elif UNITY_IPHONE
	public UIButton sprite_A;//Normal Makbogi
	public UIButton sprite_B;//Normal Pass
	public UIButton sprite_C; //Normal Shoot
#endif

	public GameObject dice_Defense;
	public GameObject dice_Offense;

	public GameObject root_Pause;

	float prevTimeScale;

	public UI_Follow3D uf_Guard;
	public UI_Follow3D uf_Center;
	public UI_Follow3D uf_Foward;
	
	public UI_Follow3D uf_A;
	public UI_Follow3D uf_B;
	
	public UI_Follow3D uf_SpecialShoot;
	public UI_Follow3D uf_RedShootSuccess;
	public UI_Follow3D uf_BlueShootSuccess;
	public UILabel label_ShootTiming;
	
	public GameObject root_Result;
	public GameObject root_Joystick;
	public GameObject root_PlayerText;

	public GameObject root_Morecoin;
	public GameObject root_CareerResult;
	public GameObject root_SingleResult;

	public UISprite sprite_Win;
	public UISprite sprite_Lose;
	public UISprite sprite_Draw;
	public UISprite sprite_ChampLeague;
	public UISprite sprite_ChampShip;

	public UILabel label_BasicReward;
	public UILabel label_WinReward;
	public UILabel label_SkillReward;
	public UILabel label_TotalReward;

	public UIButton button_Next;

	public UILabel label_TimeLeft;
	public UILabel label_TimeRight;
	public UILabel label_RedScore;
	public UILabel label_BlueScore;
	public UILabel label_RedOffenseTime;
	public UILabel label_BlueOffenseTime;
	public UILabel label_Quater;
	public UILabel label_TeamnameLeft;
	public UILabel label_TeamnameRight;

	public UISprite sprite_RedOffenseTime;
	public UISprite sprite_BlueOffenseTime;

	public UISprite[] startArray;
	public UISprite[] endArray;

	public GameObject alaram_OverOffenseTime;
	public GameObject alaram_HalfCourtViolation;

	public GameObject arrowToPlayer;

	public Camera uiCam;

	public GameObject root_Special;
	public TweenPosition sprite_Fantastic;
	public TweenPosition sprite_Awesome;
	public UISprite[] illustArray;

	int specialShootCount = 0;


	public List<UI_Follow3D> list_ActionLabel = new List<UI_Follow3D>();

	void Awake(){
		Debug.Log ("UI_INgame-Awake");
		instance = this;
	}
	
	
	// Use this for initialization
	void Start () {
		VirtualPad_SetDefneseUI (null);
		
		string gameId = null;
#if UNITY_ANDROID
		gameId = androidGameId;
#elif UNITY_IPHONE    
		gameId = iosGameId;
#endif
		if (string.IsNullOrEmpty(gameId))
		{
			Debug.LogError("Failed to initialize Unity Ads. Game ID is null or empty.");
		}
		else if (!Advertisement.isSupported)
		{
			Debug.LogWarning("Unable to initialize Unity Ads. Platform not supported.");
		}
		else if (Advertisement.isInitialized)
		{
			Debug.Log("Unity Ads is already initialized.");
		}
		else
		{
			Debug.Log(string.Format("Initialize Unity Ads using Game ID {0} with Test Mode {1}.",
			                        gameId, (enableTestMode ? "enabled" : "disabled")));
			Advertisement.Initialize(gameId, enableTestMode);
		}
	}
	
	#region ADS
	public void OnBtnUnityAds()
	{
		Advertisement.Show(null, _ShowOpt);
	}
	
	private void OnAdsShowResultCallBack(ShowResult result)
	{
		if (result == ShowResult.Finished)
		{			
			Account_Manager.instance.gameData.coin+=3000;
			Debug.Log("money : "+ Account_Manager.instance.gameData.coin);
			Account_Manager.instance.SaveGameData();
		}
		
	}
	#endregion

	public void TeenDelegate_BlackTweenFinish(GameObject black){
		black.SetActive (false);
	}


	#region Virtual Pad
	public void VirtualPad_SetOffenseUI(Team team){
		if(dice_Offense.activeSelf == false){
#if UNITY_ANDROID
			sprite_A.normalSprite = Localization.Get("btn_pass_a");
			sprite_B.normalSprite = Localization.Get("btn_pass_b");
			sprite_C.normalSprite = Localization.Get("btn_shoot");
#elif UNITY_IPHONE
			sprite_A.normalSprite = Localization.Get ("btn_pass_a");
			sprite_B.normalSprite = Localization.Get ("btn_pass_b");
			sprite_C.normalSprite = Localization.Get ("btn_shoot");
#endif

			dice_Defense.SetActive(false);
			dice_Offense.SetActive(true);
			if(team != null){
				team.OffenseFromDefense_ToAndroid();
			}
		}
	}

	public void VirtualPad_SetDefneseUI(Team team){
		if(dice_Defense.activeSelf == false){
#if UNITY_ANDROID
			sprite_A.normalSprite = Localization.Get("btn_switch");
			sprite_B.normalSprite = Localization.Get("btn_steal");
			sprite_C.normalSprite = Localization.Get("btn_jump");
#elif UNITY_IPHONE
			sprite_A.normalSprite = Localization.Get ("btn_switch");
			sprite_B.normalSprite = Localization.Get ("btn_steal");
			sprite_C.normalSprite = Localization.Get ("btn_jump");

#endif
			dice_Defense.SetActive(true);
			dice_Offense.SetActive(false);
			if(team != null){
				team.DefenseFromOffense_ToAndroid();
			}
		}
	}
	#endregion

	#region Pause
	public void ButtonDelegate_Pause(){

		if(this.gameObject.activeSelf == false){
			Debug.Log("Ingame False");
			return ;
		}

		prevTimeScale = Time.timeScale;
		Time.timeScale = 0;
		root_Pause.SetActive(true);

		InPlayManager.Instnace.isShowingPausePopUp = true;
	}

	public void ButtonDelegate_PauseResume(){
		Time.timeScale = prevTimeScale;
		prevTimeScale = 0;

		root_Pause.SetActive(false);

		InPlayManager.Instnace.isShowingPausePopUp = false;
	}

	public void View_AD()
	{
		_ShowOpt.resultCallback = OnAdsShowResultCallBack;
		
		OnBtnUnityAds();
	}

	public void ButtonDelegate_PauseRestart(){
		Time.timeScale = 1;

		root_Pause.SetActive(false);

		InPlayManager.Instnace.isShowingPausePopUp = false;
		InPlayManager.Instnace.GameReStart();
	}

	public void ButtonDelegate_PauseLobby(){
		Time.timeScale = 1;
		InPlayManager.Instnace.isShowingPausePopUp = false;

		Application.LoadLevel("2. Game");
	}
	#endregion

	public void ButtonDelegate_Exit(){
		InPlayManager.Instnace.Show_ExitPopUp();
	}

	#region Venus

	public void PlayerText_SetUserTeamPosition(Team userTeam, Camera gameCam){
		uf_Guard.gameObject.SetActive(true);
		uf_Center.gameObject.SetActive(true);
		uf_Foward.gameObject.SetActive(true);

		uf_Guard.Set_Info(userTeam.guard.headBone, gameCam);
		uf_Center.Set_Info(userTeam.center.headBone, gameCam);
		uf_Foward.Set_Info(userTeam.forward.headBone, gameCam);
	}

	public void PlayerText_SetSelectedPlayer(PlayerInfo player){
		if(player.playerPosition == StateDictionary.PlayerPosition.CENTER){
			uf_Guard.gameObject.SetActive(true);
			uf_Center.gameObject.SetActive(false);
			uf_Foward.gameObject.SetActive(true);
		}
		else if(player.playerPosition == StateDictionary.PlayerPosition.FORWARD){
			uf_Guard.gameObject.SetActive(true);
			uf_Center.gameObject.SetActive(true);
			uf_Foward.gameObject.SetActive(false);
		}
		else if(player.playerPosition == StateDictionary.PlayerPosition.GUARD){
			uf_Guard.gameObject.SetActive(false);
			uf_Center.gameObject.SetActive(true);
			uf_Foward.gameObject.SetActive(true);
		}
	}

	public void PlayerText_SetReceiveTarget(Transform headBone_A, Transform headBone_B, Camera gameCam){
		if(uf_A.gameObject.activeSelf == false){
			uf_A.gameObject.SetActive(true);
			uf_B.gameObject.SetActive(true);
			
			uf_A.Set_Info(headBone_A, gameCam);
			uf_B.Set_Info(headBone_B, gameCam);
		}
	}
	
	public void PlayerText_ClearReceiveTarget(){
		uf_A.gameObject.SetActive(false);
		uf_B.gameObject.SetActive(false);
	}

	public void PlayerText_SetShootSuccess(Team team, string text){
		if(team.team == StateDictionary.TeamID.SOUTH_TEAM){
			uf_RedShootSuccess.Set_Info(team.enemyGoal, InPlayManager.Instnace.gameViewCamera.camera);
			StartCoroutine(Co_SetShootText(uf_RedShootSuccess.label, text, 2));
		}
		else{
			uf_BlueShootSuccess.Set_Info(team.enemyGoal, InPlayManager.Instnace.gameViewCamera.camera);
			StartCoroutine(Co_SetShootText(uf_BlueShootSuccess.label, text, 2));
		}
	}
	
	public void PlayerText_SetShootTiming(string text){
		StartCoroutine(Co_SetShootText(label_ShootTiming, text, 2));
	}

	public void PlayerText_SetShootSpecial(string text, Transform headBone, bool isUserTeam){

		if(isUserTeam){
			specialShootCount ++;
		}
		var findObj = list_ActionLabel.Find(x => x.followTrans == headBone);
		
		if(findObj != null){
			StopCoroutine(findObj.curCo);
			findObj.curCo = null;
		}
		else{
			//Foward Guard Center 
			findObj = list_ActionLabel.Find(x => !x.gameObject.activeSelf);
			
			
			if(findObj == null){
				
				return ;
			}
			
		}
		
		findObj.Set_Info(headBone, InPlayManager.Instnace.gameViewCamera.camera);
		
		findObj.curCo = Co_SetShootText(findObj.label, text, 2, findObj);
		StartCoroutine(findObj.curCo);
	}

	IEnumerator Co_SetShootText(UILabel label, string text, float disableTime, UI_Follow3D uf = null){
		label.text = text;
		label.gameObject.SetActive (true);
		yield return new WaitForSeconds (disableTime);
		label.gameObject.SetActive (false);

		if(uf != null)
			uf.followTrans = null;
	}
	#endregion

	#region Result
	public void HideUI_WhenResult(){
		root_Joystick.SetActive(false);
		root_PlayerText.SetActive(false);

		arrowToPlayer.GetComponent<UISprite>().enabled = false;
	}

	public void Show_Result(bool win, bool draw, int basicRewardCoin){
		StartCoroutine(Co_DelayShow_Reult(win, draw, basicRewardCoin));
	}

	IEnumerator Co_DelayShow_Reult(bool win, bool draw, int basicRewardCoin){
		Debug.Log("GGG");
		yield return new WaitForSeconds(1);
		Debug.Log("GGG");

		//Mission and Achievement
		if(InPlayManager.Instnace.gameMode == StateDictionary.GameModeState.SINGLE){
			//Mission
			Account_Manager.instance.IncreamentDailyMission(MissionType.Single_playGame);
			
			//Achievement
			if(win){
				string achievementId  = string.Empty;
				if(InPlayManager.difficultMode == StateDictionary.DifficultMode.Easy){
					achievementId = AchievementHelper.Achievement_Single_Easy_FirstWin;
				}
				else if(InPlayManager.difficultMode == StateDictionary.DifficultMode.Normal){
					achievementId = AchievementHelper.Achievement_Single_Normal_FirstWin;
				}
				else if(InPlayManager.difficultMode == StateDictionary.DifficultMode.Hard){
					achievementId = AchievementHelper.Achievement_Single_Hard_FirstWin;
				}
				
				if(!string.IsNullOrEmpty(achievementId)){
					Account_Manager.instance.IncrementAchievement(achievementId);
				}
				
				Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Single_FirstWin);
				Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Single_WinCount5);
				Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Single_WinCount20);
				Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Single_WinCount100);
				Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Single_WinCount500);
				Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Single_WinCount1000);
				Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Single_SpecialAction5, specialShootCount);
				Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Single_SpecialAction20, specialShootCount);
				Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Single_SpecialAction50, specialShootCount);
			}
			
			if(!win && !draw){
				Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Single_LoseCount1);
				Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Single_LoseCount5);
				Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Single_LoseCount20);
				Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Single_LoseCount100);
				Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Single_LoseCount500);
			}
			
			if(InPlayManager.quaterCount == 4){
				string achievementId  = string.Empty;
				if(InPlayManager.difficultMode == StateDictionary.DifficultMode.Easy){
					achievementId = AchievementHelper.Achievement_Single_Easy_PlayCount5;
				}
				else if(InPlayManager.difficultMode == StateDictionary.DifficultMode.Normal){
					achievementId = AchievementHelper.Achievement_Single_Normal_PlayCount5;
				}
				else if(InPlayManager.difficultMode == StateDictionary.DifficultMode.Hard){
					achievementId = AchievementHelper.Achievement_Single_Hard_PlayCount5;
				}
				
				if(!string.IsNullOrEmpty(achievementId)){
					Account_Manager.instance.IncrementAchievement(achievementId);
				}
			}
			
		}
		else{
			
			Account_Manager.instance.IncreamentDailyMission(MissionType.Career_playGame);
			
			//Achievement
			if(win){
				if(InPlayManager.Instnace.curPlayRound % 5 == 0){
					string achievementId = string.Empty;
					if(InPlayManager.Instnace.curPlayRound == 5){
						achievementId = AchievementHelper.Achievement_Career_WinLeague1;
					}
					else if(InPlayManager.Instnace.curPlayRound == 10){
						achievementId = AchievementHelper.Achievement_Career_WinLeague2;
					}
					else if(InPlayManager.Instnace.curPlayRound == 15){
						achievementId = AchievementHelper.Achievement_Career_ChampionShip;
					}
					
					if(!string.IsNullOrEmpty(achievementId)){
						Account_Manager.instance.IncrementAchievement(achievementId);
					}
				}
				
				Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Career_FirstWin);
			}
			
			if(!win && !draw){
				Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Career_LoseCount1);
				Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Career_LoseCount5);
				Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Career_LoseCount20);
			}
		}

		root_Result.SetActive(true);
		
		if(InPlayManager.Instnace.gameMode == StateDictionary.GameModeState.SINGLE){
			root_SingleResult.SetActive(true);
		}
		else{
			root_CareerResult.SetActive(true);
		}



		int winReward = 0;
		int skillReward = specialShootCount * 200;
		int total = 0;

		if(win){
			Sound_Manager.PlaySound_Effect(SoundClipType.SoundClipType_EndWin);
			Sound_Manager.PlaySound_InGameBGMWin();
			
			sprite_ChampShip.enabled = false;
			sprite_ChampLeague.enabled = false;
			sprite_Win.enabled = false;
			sprite_Lose.enabled = false;
			sprite_Draw.enabled = false;
			
			if(InPlayManager.Instnace.curPlayRound % 5 == 0){
				if(InPlayManager.Instnace.curPlayRound == 15){
					sprite_ChampShip.enabled = true;
				}
				else{
					sprite_ChampLeague.enabled = true;
				}
				
				sprite_Win.enabled = false;
			}
			else{
				sprite_Win.enabled = true;
			}
			
			winReward = basicRewardCoin * 3;
		}
		else{
			button_Next.isEnabled = false;
			
			Sound_Manager.PlaySound_Effect(SoundClipType.SoundClipType_EndLost);
			Sound_Manager.PlaySound_InGameBGMLose();
			
			sprite_Win.enabled = false;
			if(draw){
				sprite_Lose.enabled = false;
				sprite_Draw.enabled = true;
				
				winReward = (int)(basicRewardCoin * 1.5f);
			}
			else{
				sprite_Lose.enabled = true;
				sprite_Draw.enabled = false;
				
				winReward = basicRewardCoin * 0;
			}
		}
		
		total = basicRewardCoin + winReward + skillReward;
		
		label_BasicReward.text = string.Format("+{0:N0}", basicRewardCoin);
		label_WinReward.text = string.Format("+{0:N0}", winReward);
		label_SkillReward.text = string.Format("+{0:N0}", skillReward);
		label_TotalReward.text = string.Format("+{0:N0}", total);
		
		//코인 적용.
		Account_Manager.instance.gameData.coin += total;
		
		if(InPlayManager.Instnace.gameMode == StateDictionary.GameModeState.SINGLE){
			//leaderboard
			Account_Manager.instance.ReportScore(total, InPlayManager.Instnace.userScore, InPlayManager.Instnace.enemyScore, AchievementHelper.LeaderBoard_MAX_WinCoin);
			
			//Achievmenet
			Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Single_MaxScore_1, InPlayManager.Instnace.userScore);
			Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Single_MaxScore_2, InPlayManager.Instnace.userScore);
			Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Single_MaxScore_3, InPlayManager.Instnace.userScore);
			Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Single_MaxScore_4, InPlayManager.Instnace.userScore);
			
			if(win){
				if(InPlayManager.Instnace.userScore == InPlayManager.Instnace.enemyScore * 2 && 
				   InPlayManager.Instnace.userScore != 0)
				{
					Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Single_WinScore2);
				}
				else if(InPlayManager.Instnace.userScore == InPlayManager.Instnace.enemyScore * 3 && 
				        InPlayManager.Instnace.userScore != 0)
				{
					Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Single_WinScore3);
				}
			}
		}
		else if(InPlayManager.Instnace.gameMode == StateDictionary.GameModeState.CAREER){
			Account_Manager.instance.ReportScore(total, InPlayManager.Instnace.userScore, InPlayManager.Instnace.enemyScore, AchievementHelper.LeaderBoard_MAX_WinCoin_2);				
			
			
			Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Career_MaxScore_1, InPlayManager.Instnace.userScore);
			Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Career_MaxScore_2, InPlayManager.Instnace.userScore);
			Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Career_MaxScore_3, InPlayManager.Instnace.userScore);
			Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Career_MaxScore_4, InPlayManager.Instnace.userScore);
			Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Career_MaxScore_5, InPlayManager.Instnace.userScore);
			Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Career_MaxScore_6, InPlayManager.Instnace.userScore);
			Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Career_MaxScore_7, InPlayManager.Instnace.userScore);
			Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Career_MaxScore_8, InPlayManager.Instnace.userScore);
			Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Career_MaxScore_9, InPlayManager.Instnace.userScore);
			
			if(win){
				if(InPlayManager.Instnace.userScore == InPlayManager.Instnace.enemyScore * 2 && 
				   InPlayManager.Instnace.userScore != 0)
				{
					Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Career_WinScore2);
				}
				else if(InPlayManager.Instnace.userScore == InPlayManager.Instnace.enemyScore * 3 && 
				        InPlayManager.Instnace.userScore != 0)
				{
					Account_Manager.instance.IncrementAchievement(AchievementHelper.Achievement_Career_WinScore3);
				}
			}
		}


		if(InPlayManager.Instnace.gameMode == StateDictionary.GameModeState.SINGLE){
			
		}
		else if(InPlayManager.Instnace.gameMode == StateDictionary.GameModeState.CAREER){
			if(win){
				if(InPlayManager.Instnace.curPlayRound >= Account_Manager.instance.gameData.curRound){
					Account_Manager.instance.gameData.curRound = InPlayManager.Instnace.curPlayRound + 1;
				}
			}
		}
		
		Account_Manager.instance.SaveGameData();
	}


	public void ButtonDelegate_ResultRestart(){
		root_Result.SetActive(false);
		InPlayManager.Instnace.GameReStart();
	}

	public void ButtonDelegate_ResultLobby(){
		root_Result.SetActive(false);
		
		Application.LoadLevel("2. Game");
	}
	
	public void ButtonDelegate_MyTeam(){
		root_Result.SetActive(false);
		InPlayManager.isMyteam = true;
		Application.LoadLevel("2. Game");
	}

	public void ButtonDelegate_Next(){
		if(InPlayManager.Instnace.curPlayRound == 15){
			ButtonDelegate_ResultLobby();
		}
		else{
			root_Result.SetActive(false);

			InPlayManager.isNext = true;

			InPlayManager.nextRound = InPlayManager.Instnace.curPlayRound + 1;

			if(InPlayManager.Instnace.curPlayRound % 5 == 0 &&
			   InPlayManager.Instnace.curLeague != StateDictionary.LeagueType.LeagueType_Championship){
				InPlayManager.nextLeague = InPlayManager.Instnace.curLeague + 1;
			}
			else{
				InPlayManager.nextLeague = InPlayManager.Instnace.curLeague;
			}

			Application.LoadLevel("2. Game");
		}
	}


	#region Morecoin
	public void ButtonDelegate_Morecoin(){

	}
	#endregion
	#endregion

	#region InGame

	public void GameInfo_Init(int initTime, string teamNameLeft, string teamNameRight){
		GameInfo_Time(initTime);
		GameInfo_RedScore(0);
		GameInfo_BlueScore(0);
		
		label_TeamnameLeft.text = teamNameLeft;
		label_TeamnameRight.text = teamNameRight;
	}

	public void GameInfo_Time(int second){
		//00:09
		int time_min = second / 60;
		int time_sec = second % 60;
		
		label_TimeLeft.text = string.Format("{0:D1}", time_min);
		label_TimeRight.text = string.Format("{0:D2}", time_sec);
	}
	
	public void GameInfo_Quater(int curQuater){
		label_Quater.text = (curQuater+1).ToString();
	}
	
	public void GameInfo_RedScore(int score){
		label_RedScore.text = score.ToString();
		if(score > 0)
			StartCoroutine(Co_ScoreScale(label_RedScore));
	}

	IEnumerator Co_ScoreScale(UILabel label){
		float time = 0.1f;
		TweenScale ts = TweenScale.Begin(label.gameObject, time, new Vector3(1.3f, 1.3f, 1f));
		ts.ignoreTimeScale = false;

		yield return new WaitForSeconds(time);

		ts = TweenScale.Begin(label.gameObject, time, Vector3.one);
		ts.ignoreTimeScale = false;

		yield return new WaitForSeconds(time);

		Destroy(ts);
	}
	
	public void GameInfo_BlueScore(int score){
		label_BlueScore.text = score.ToString();
		if(score > 0)
			StartCoroutine(Co_ScoreScale(label_BlueScore));
	}
	
	public void GameInfo_OffenseTime(int time, StateDictionary.TeamID team){
		UISprite sprite = null;
		UILabel label = null;
		if(team == StateDictionary.TeamID.NORTH_TEAM){
			sprite = sprite_BlueOffenseTime;
			label = label_BlueOffenseTime;
		}
		else{
			sprite = sprite_RedOffenseTime;
			label = label_RedOffenseTime;
		}
		
		if(time < 0){
			label.enabled = false;
			sprite.enabled = false;
			return ;
		}
		else if(label.enabled == false){
			label.enabled = true;
			sprite.enabled = true;
		}
		
		label.text = time.ToString();
	}

	public void Show_QuaterText(bool isStart, int quater){
		UISprite[] array = null;
		if(isStart){
			array = startArray;
		}
		else{
			array = endArray;
		}

		if(quater < 0 || quater >= array.Length){
			Debug.Log("Index Error!!!");
			return ;
		}

		array[quater].gameObject.SetActive(true);
	}

	public void DontShow_QuaterText(bool isStart){
		UISprite[] array = null;
		if(isStart){
			array = startArray;
		}
		else{
			array = endArray;
		}

		for(int i = 0; i < array.Length; i++){
			array[i].gameObject.SetActive(false);
		}
	}

	public void Alaram_OverOffenseTime(float time){
		StartCoroutine(Co_Alaram(alaram_OverOffenseTime, time));
	}

	public void Alaram_HalfCourtViolation(float time){
		StartCoroutine(Co_Alaram(alaram_HalfCourtViolation, time));
	}

	IEnumerator Co_Alaram(GameObject text, float time){
		text.SetActive(true);
		yield return new WaitForSeconds(time);
		text.SetActive(false);
	}


	#region Arrow
	public void ArrowToPlayer_SetPlayer(PlayerInfo player, Camera gameCam){
		
		Vector3 targetPos = player.headBone.position;
		Vector3 screenPos = gameCam.WorldToViewportPoint(targetPos);

		if(screenPos.x >= -0.1f && screenPos.x <= 1.1f && 
		   screenPos.y >= -0.1f && screenPos.y <= 1.1f){
			if(arrowToPlayer.activeSelf){
				arrowToPlayer.SetActive(false);
			}
			return ;
		}

		if(arrowToPlayer.activeSelf == false){
			arrowToPlayer.SetActive(true);
		}

		Vector3 vecToPlayer = targetPos - gameCam.transform.position;

		if(gameCam.transform.right.x < 0){
			vecToPlayer.x *= -1;
		}

		vecToPlayer.y = -5;
		vecToPlayer.z = 0;
		vecToPlayer *= -1;
		
		arrowToPlayer.transform.up = vecToPlayer;
	}

	public void ArrowToPlayer_Disalble(){
		if(arrowToPlayer.activeSelf){
			arrowToPlayer.SetActive(false);
		}
	}
	#endregion

	public void Show_SpecialIllust(PlayerInfo player){
		if(InPlayManager.Instnace.gameViewCamera.isFollow == false){
			return ;
		}

		StartCoroutine(Co_SpecialIllust(player));
	}

	IEnumerator Co_SpecialIllust(PlayerInfo player){
		root_Special.SetActive(true);
		InPlayManager.Instnace.enableThrow = false;

		int index = 0;
		if(player.animationControl.modelColor == CharacterModelColor.ModelColor_Blue){
			index = 3;
		}

		index += (int)player.playerPosition;

		TweenPosition tweenText = null;

		if(UnityEngine.Random.Range(0, 100) <= 50){
			tweenText = sprite_Fantastic;
		}
		else{
			tweenText = sprite_Awesome;
		}

		illustArray[index].gameObject.SetActive(true);
		tweenText.enabled = true;
		tweenText.PlayForward();

		yield return new WaitForSeconds(2.3f);

		tweenText.enabled = false;
		tweenText.ResetToBeginning();

		illustArray[index].gameObject.SetActive(false);
		root_Special.SetActive(false);

		InPlayManager.Instnace.enableThrow = true;
	}
	#endregion
}
