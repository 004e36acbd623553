/*
 * Runs one match from start to finish as a chain of coroutines. Co_GameStart loads a court scene
 * chosen by league and round, sets up the UI, players, input and music, and runs Co_DelayJumpBall
 * before starting Co_GameTimer. The timer counts each quarter down one second at a time. Between
 * quarters it runs Co_QuaterChange, which disables skills, changes courts and re-places the
 * camera. After the last quarter it finishes the game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameLogic : MonoBehaviour {

	// 인게임 관리 클래스

	public InPlayManager inPlay;
	
	public UI_InGame inGameUI;
	public GameObject root_Court;
	public UI_JoyStick uiJoystick;
	/// <summary>
	/// Seconds per quarter. initQuaterCount is replaced by InPlayManager.quaterCount when the timer
	/// starts.
	/// </summary>
	private int initGameTime = 60;
	private int initQuaterCount = 4;

	void Start(){
		// Replaces any inspector value with the manager's in-game UI.
		inGameUI = inPlay.root_InGameUI;
	}

	public void GameStart(){ // 인게임 씬에서 호출
		StartCoroutine(Co_GameStart());
	}

	private IEnumerator Co_GameStart(){
		inGameUI.gameObject.SetActive(true);
		if(inPlay.curLeague == StateDictionary.LeagueType.LeagueType_Village){
			// Later rounds use a different court scene: village from round 3, downtown from round
			// 8, championship from round 13. Any other league loads no court.
			if(inPlay.curPlayRound >= 3) {
				Application.LoadLevelAdditive("Court_village_Night"); // 코트 생성
			} else {
				Application.LoadLevelAdditive("2. Game_Village"); // 코트 생성
			}
		}else if(inPlay.curLeague == StateDictionary.LeagueType.LeagueType_Downtown){
			if(inPlay.curPlayRound >= 8) {
				Application.LoadLevelAdditive("Court_Beach"); // 코트 생성
			} else {
				Application.LoadLevelAdditive("2. Game_Downtown"); // 코트 생성
			}
		}else if(inPlay.curLeague == StateDictionary.LeagueType.LeagueType_Championship){
			if(inPlay.curPlayRound >= 13) {
				Application.LoadLevelAdditive("Court_City_Night"); // 코트 생성
			} else {
				Application.LoadLevelAdditive("2. Game_Championship"); // 코트 생성
			}
		}
		// LoadLevelAdditive completes at the end of the frame, so the code waits one frame before
		// hiding root_Court.
		yield return null;
		root_Court.SetActive(false);
		inPlay.gameViewCamera.gameObject.SetActive(true);

		// =============================== 초기 세팅 ==============================
		inPlay.remainedGameTime = initGameTime;
		inGameUI.GameInfo_Init(initGameTime,inPlay.teamName_Me,inPlay.teamName_Enemy);
		inGameUI.GameInfo_Quater(0); 	// 게임 인포창 쿼터
		inGameUI.Show_QuaterText(true,0);	// 쿼터 알림창
		inGameUI.PlayerText_SetUserTeamPosition(inPlay.userTeam,inPlay.gameViewCamera.camera);	// 야전 조작 가능 플레이어 위치 알림
		inPlay.GameStart_SetPlayerPosition(); // 플레이어들 위치 세팅
		AndroidManager.instnace.StartText_ToAndroid();
		// =====================================================================
		Input_Manager.Instance.GameStart();

		if(inPlay.curLeague == StateDictionary.LeagueType.LeagueType_Village){
			Sound_Manager.PlaySound_InGameBGM();
		}else if(inPlay.curLeague == StateDictionary.LeagueType.LeagueType_Downtown){
			Sound_Manager.PlaySound_InGameBGM3();
		}else if(inPlay.curLeague == StateDictionary.LeagueType.LeagueType_Championship){
			Sound_Manager.PlaySound_InGameBGM2();
		}
		
		yield return new WaitForSeconds(2.0f);
		inGameUI.DontShow_QuaterText(true);

		inPlay.GameStart_SetUserControll();
		uiJoystick.Start_BoosterGage();
		// The clock starts only after the jump ball has launched.
		yield return StartCoroutine(Co_DelayJumpBall());	// 점프볼 (경기 시작 신호)
		StartCoroutine(Co_GameTimer()); // 실질적인 게임 플레이 시간
	}

	private IEnumerator Co_DelayJumpBall(){
		inPlay.playState = StateDictionary.PlayState.READY;
		yield return new WaitForSeconds(0.5f);
		// Moves to JUMP_BALL only if nothing changed the state during the half-second wait; the
		// ball is launched either way.
		if(inPlay.playState == StateDictionary.PlayState.READY) {
			inPlay.playState = StateDictionary.PlayState.JUMP_BALL; 	// 성공하면 경기 시작 신호
		}
		Sound_Manager.PlaySound_Effect(SoundClipType.SoundClipType_Start);
		inPlay.LaunchJumpBall(inPlay.ball.transform.position);
	}

	private IEnumerator Co_GameTimer(){		// 게임이 진행되는 시간
		initQuaterCount = InPlayManager.quaterCount;
		int timeSecond = initGameTime;
		int quaterCount = initQuaterCount;
		while(true){
			inGameUI.GameInfo_Time(timeSecond);
			inPlay.remainedGameTime = timeSecond; // 현재 남은 쿼터시간
			if(timeSecond <= 0){ 	// 남은 시간이 0이면 다음 쿼터로
				quaterCount--;
				// Set to 61 rather than 60 because the decrement after the next one-second wait
				// makes the new quarter's first display 60.
				timeSecond = initGameTime + 1;
				inPlay.remainedGameTime = timeSecond; // 현재 남은 쿼터시간
				// The quarter does not end while a shot is in the air or a special shoot animation
				// is playing.
				while(inPlay.ball.state == StateDictionary.BallState.SHOOTING_BALL || inPlay.isPlayingSpecialShootAni){
					yield return null;
				}
				if(quaterCount <= 0){ 
					break;
				}
				// With 4 quarters, quaterCount drops to 3, 2 and 1, passing quarters 1, 2 and 3
				// (0-based) to Co_QuaterChange. Reaching 0 ends the game instead.
				yield return StartCoroutine(Co_QuaterChange((initQuaterCount - quaterCount)));
			}else if(timeSecond <= 5){
				Sound_Manager.PlaySound_Effect(SoundClipType.SoundClipType_AlarmCount);
			}
			float oneSecondTime = 0.0f;
			while(true){
				// Time only accrues while enableGameTimer is true, and Time.deltaTime is scaled,
				// so both that flag and timeScale 0 hold the clock.
				if(inPlay.enableGameTimer){
					oneSecondTime += Time.deltaTime;
				}
				if(oneSecondTime >= 1.0f){
					break;
				}
				yield return null;
			}
			
			timeSecond--;
		}
		Sound_Manager.PlaySound_Effect(SoundClipType.SoundClipType_AlaramFinish);
		inPlay.GameFinish();
		inPlay.gameRule.GameRule_OffenseSecondClear();
	}
	
	
	private IEnumerator Co_QuaterChange(int toQuater){	// 쿼터 전환
		inGameUI.Show_QuaterText(false,toQuater - 1); 	// 끝난 쿼터 표시
		// The flag is cleared here and not set again in this coroutine, so the clock stays held
		// after the change until enableGameTimer becomes true.
		inPlay.enableGameTimer = false; //쿼터 체인지가 끝나면 게임 정지
		inPlay.gameRule.Quater_End();
		inPlay.ball.Set_QuaterEnd();
		UI_GameEvent.Instance.enableEvent = false; // 쿼터가 끝난 뒤에는 스킬 사용 비활성화
		Sound_Manager.PlaySound_Effect(SoundClipType.SoundClipType_Change);
		AndroidManager.instnace.QuaterEndText_ToAndroid();
		yield return new WaitForSeconds(3.0f);
		inPlay.Court_Change();
		inPlay.gameRule.Quater_Start();
		inGameUI.DontShow_QuaterText(false);
		inGameUI.Show_QuaterText(true,toQuater); 	// 시작된 쿼터 표시
		inGameUI.GameInfo_Time(initGameTime);
		inGameUI.GameInfo_Quater(toQuater);
		// Set_Trans snaps the camera to the position and angle for the current curUserTeamGoal and
		// turns following back on.
		inPlay.gameViewCamera.Set_Trans();
		AndroidManager.instnace.QuaterStartText_ToAndroid();
		yield return new WaitForSeconds(2.0f);
		inGameUI.DontShow_QuaterText(true);
		UI_GameEvent.Instance.enableEvent = true;
	}

}
