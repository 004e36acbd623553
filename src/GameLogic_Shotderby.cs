/*
 * Runs the single-player shot derby. SceneLoad_Shoyderby loads a court and the shot-derby scene.
 * Init_SingleMode resets score, combo, fever, items and timer and places the player and camera at
 * spot 0, and Start_SingleMode starts the clock once items are chosen. Each frame, Update runs the
 * timer, the fever countdown and the move to the next spot, while balls report through
 * Shoot_Release and Shoot_Result to drive score, combo and fever. When time runs out, Co_GameEnd
 * waits for the last shot and saves best score and coins, and a result button reloads the lobby
 * with static flags set.
 */
using UnityEngine;
using System.Collections;

public class GameLogic_Shotderby : MonoBehaviour
{
	//------------------------------------------------------------------------------
	// 슛더비 게임 관리 : UI_ShotDerby가 코트의 루트(Root_Court)에 붙인다

	public static GameLogic_Shotderby instance;

	// 로비로 돌아간 뒤에 바로가기
	public static bool isRestart;
	/// <summary>
	/// Static, so the value survives the lobby reload in Load_Lobby.
	/// </summary>
	public static bool isMultiRestart;
	public static bool isShotderbyUI;

	// 코트 씬 : 번호가 배열 인덱스
	static string[] courtSceneNames = { "2. Game_Village", "2. Game_Downtown", "2. Game_Championship", "Court_village_Night", "Court_Beach", "Court_City_Night" };

	// 골대, 플레이어, 슈팅 지점을 가진 슛더비 씬
	const string shotderbySceneName = "3. ShotDerby";

	//------------------------------------------------------------------------------
	public GoalHoop goal;
	public Player_ShotDerby playerMe;
	public Vector3[] shootPosArray;

	//------------------------------------------------------------------------------
	// 게임 시간
	const float gameTime				= 60f;
	const float itemAddTime				= 10f;

	public float remainTime;
	float maxTime;
	int alarmSecond;

	public bool isPlaying;

	//------------------------------------------------------------------------------
	// 점수
	public int curScore;
	public int comboCount;

	/// <summary>
	/// Balls released but not yet resolved; a shot counts as finished only when this is 0.
	/// </summary>
	int flyingBallCount;

	//------------------------------------------------------------------------------
	// 피버
	const float feverTime				= 7f;
	const float feverGagePerGoal		= 0.2f;

	public bool isFeverMode;
	float feverGage;
	float feverRemainTime;

	//------------------------------------------------------------------------------
	// 아이템
	public bool useItemPoint;
	public bool useItemTime;
	public bool useItemMiss;
	public bool useItemClean;

	bool isUsedItemMiss;

	//------------------------------------------------------------------------------
	// 카메라 : 슈팅 지점 뒤에서 골대를 본다
	const float cameraHeight			= 2f;
	Vector3 cameraOffset				= new Vector3(0f, 1.050402f, -5.632968f);
	/// <summary>
	/// Added to the camera's Euler angles; only the x (pitch) part is nonzero.
	/// </summary>
	Vector3 cameraAngleOffset			= new Vector3(1637.883f - 1647.267f, 0f, 0f);

	//------------------------------------------------------------------------------
	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if(instance == this)
		{
			instance = null;
		}
	}

	//------------------------------------------------------------------------------
	// 코트 씬 로드, 코트 번호를 리턴
	public static int SceneLoad_Shoyderby(bool isMulti)
	{
		int scene = 0;

		// 멀티는 두 플레이어가 같은 코트
		if(isMulti == false)
		{
			// Random.Range with ints excludes the upper bound, so single play can get any of the
			// six courts; multiplayer always gets court 0.
			scene = Random.Range(0, courtSceneNames.Length);
		}

		// The court loads first, then the shot-derby scene, both added to the scenes already open.
		Application.LoadLevelAdditive(courtSceneNames[scene]);
		Application.LoadLevelAdditive(shotderbySceneName);

		return scene;
	}

	//------------------------------------------------------------------------------
	// 싱글모드 준비 : 아이템 선택 화면이 뜬 상태
	public void Init_SingleMode()
	{
		if(goal == null)
		{
			goal = GetComponentInChildren<GoalHoop>();
		}

		if(playerMe == null)
		{
			// Inactive players are searched too, since the player stays off until Start_Player
			// switches it on.
			foreach(Player_ShotDerby player in GetComponentsInChildren<Player_ShotDerby>(true))
			{
				if(player.isMe)
				{
					playerMe = player;
				}
			}
		}

		Init_ShootPos();

		// 게임 변수
		isPlaying = false;
		curScore = 0;
		comboCount = 0;
		flyingBallCount = 0;
		feverGage = 0f;
		feverRemainTime = 0f;
		isFeverMode = false;
		isUsedItemMiss = false;

		useItemPoint = false;
		useItemTime = false;
		useItemMiss = false;
		useItemClean = false;

		maxTime = gameTime;
		remainTime = maxTime;
		// Counts down from 5 in Update_Timer, giving one alarm per second over the last five
		// seconds.
		alarmSecond = 5;

		// 첫번째 슈팅 지점
		Set_PlayerToShootPos(0);

		// 게임 카메라
		CameraControl cam = InPlayManager.Instnace.gameViewCamera;
		cam.isFollow = false;
		cam.gameObject.SetActive(true);
		Set_CameraToShootPos(0);

		if(UI_ShotDerbyIngame.instance != null)
		{
			UI_ShotDerbyIngame.instance.Set_Timer(remainTime, maxTime);
			UI_ShotDerbyIngame.instance.Set_Combo(0);
			UI_ShotDerbyIngame.instance.Set_FeverGage(0f);
		}
	}

	// 슛더비 씬의 ShootPos 자식들이 슈팅 지점
	void Init_ShootPos()
	{
		// Spots are read once and then reused, indexed in child order.
		if(shootPosArray != null && shootPosArray.Length > 0)
			return;

		Transform root = transform.FindChild("ShootPos");
		shootPosArray = new Vector3[root.childCount];

		for(int i = 0; i < root.childCount; i++)
		{
			shootPosArray[i] = root.GetChild(i).position;
		}
	}

	//------------------------------------------------------------------------------
	// 싱글모드 시작 : 아이템 선택 후
	public void Start_SingleMode()
	{
		if(useItemTime)
		{
			// With the time item the game lasts 60 + 10 = 70 seconds.
			maxTime = gameTime + itemAddTime;
		}

		remainTime = maxTime;
		UI_ShotDerbyIngame.instance.Set_Timer(remainTime, maxTime);

		Sound_Manager.PlaySound_Effect(SoundClipType.SoundClipType_Start);

		Start_Player();

		isPlaying = true;
	}

	// 플레이어 드리블 시작
	public void Start_Player()
	{
		if(playerMe.gameObject.activeSelf == false)
		{
			// 처음 켜질 때 Start에서 드리블 상태가 된다
			playerMe.gameObject.SetActive(true);
		}
		else
		{
			playerMe.ChangeState(PlayerState_ShotDerby.ShotDerby_Dribble);
		}
	}

	//------------------------------------------------------------------------------
	void Update()
	{
		if(isPlaying == false)
			return;

		Update_Timer();
		Update_Fever();
		Check_NextShoot();
	}

	void Update_Timer()
	{
		remainTime -= Time.deltaTime;

		UI_ShotDerbyIngame.instance.Set_Timer(remainTime, maxTime);

		// 남은 5초 알림
		if(alarmSecond > 0 && remainTime <= alarmSecond)
		{
			alarmSecond--;
			Sound_Manager.PlaySound_Effect(SoundClipType.SoundClipType_AlarmCount);
		}

		// isPlaying goes false in the same frame, so Update stops and Co_GameEnd starts only once.
		if(remainTime <= 0f)
		{
			remainTime = 0f;
			isPlaying = false;

			StartCoroutine(Co_GameEnd());
		}
	}

	void Update_Fever()
	{
		if(isFeverMode == false)
			return;

		feverRemainTime -= Time.deltaTime;
		// The gauge shows fever time left: 3.5 of 7 seconds shows 0.5.
		UI_ShotDerbyIngame.instance.Set_FeverGage(Mathf.Clamp01(feverRemainTime / feverTime));

		if(feverRemainTime <= 0f)
		{
			End_Fever();
		}
	}

	// 슛이 끝나면 다음 지점으로 이동 : 피버 중에는 제자리에서 계속 슛
	void Check_NextShoot()
	{
		// No automatic spot changes while a tutorial instance exists.
		if(GameLogic_ShotderbyTutorial.instance != null)
			return;

		if(isFeverMode)
		{
			// 슛 동작이 끝난 뒤에 피버가 시작됐을 때
			if(Is_ShootFinished() && playerMe.ani.IsCurState(StateDictionary.PlayerAnimationState.Idle))
			{
				playerMe.ChangeState(PlayerState_ShotDerby.ShotDerby_Dribble);
			}
		}
		else if(Is_ShootFinished())
		{
			Move_NextShootPos();
		}
	}

	// 슛 동작이 끝나고 던진 공도 모두 결과가 났다
	public bool Is_ShootFinished()
	{
		if(playerMe.currentState == null || playerMe.currentState.stateType != PlayerState_ShotDerby.ShotDerby_Shoot)
			return false;

		return flyingBallCount <= 0 && playerMe.ani.ballAnimationBone.childCount == 0;
	}

	public void Move_NextShootPos()
	{
		// Wraps around: with 5 spots, spot 4 moves to spot 0.
		int nextIndex = (playerMe.curPosIndex + 1) % shootPosArray.Length;
		playerMe.ChangeToMove(nextIndex);
	}

	//------------------------------------------------------------------------------
	// 공에서 호출 : 슛이 날아감
	public void Shoot_Release()
	{
		flyingBallCount++;
	}

	// 공에서 호출 : 슛 결과
	public void Shoot_Result(BasketBall_Shotderby ball, ShotderbyGoalType goalType)
	{
		// Never goes below 0, even for a result with no matching release.
		if(flyingBallCount > 0)
		{
			flyingBallCount--;
		}

		if(GameLogic_ShotderbyTutorial.instance != null)
		{
			GameLogic_ShotderbyTutorial.instance.Shoot_Result(goalType);
			return;
		}

		// 결과 화면이 뜬 뒤
		if(isPlaying == false && remainTime > 0f)
			return;

		// Results still count after the clock hits 0, because remainTime is then 0; they are
		// dropped only while not playing with time still left.
		if(goalType == ShotderbyGoalType.GoalType_Miss || goalType == ShotderbyGoalType.GoalType_Oops)
		{
			Shoot_Fail(goalType);
		}
		else
		{
			Shoot_Success(ball, goalType);
		}
	}

	void Shoot_Success(BasketBall_Shotderby ball, ShotderbyGoalType goalType)
	{
		comboCount++;

		curScore += Get_ShootScore(ball, goalType);

		Sound_Manager.PlaySound_Effect(SoundClipType.SoundClipType_ShottingOk);

		UI_ShotDerbyIngame.instance.GoalSuccess_Single(goalType, curScore, ball.isSpecial);
		UI_ShotDerbyIngame.instance.Set_Combo(comboCount);

		// 피버 게이지
		if(isFeverMode == false && remainTime > 0f)
		{
			// 0.2 per goal, so five goals without a reset fill the gauge and start fever; the
			// gauge does not grow during fever or after time runs out.
			feverGage = Mathf.Clamp01(feverGage + feverGagePerGoal);
			UI_ShotDerbyIngame.instance.Set_FeverGage(feverGage);

			if(feverGage >= 1f)
			{
				Start_Fever();
			}
		}
	}

	void Shoot_Fail(ShotderbyGoalType goalType)
	{
		UI_ShotDerbyIngame.instance.Set_GoalTypeText(goalType, false);

		// 콤보 유지 아이템 : 한번
		if(useItemMiss && isUsedItemMiss == false && comboCount > 0)
		{
			// The miss item spares the combo once per game and also keeps the fever gauge.
			isUsedItemMiss = true;
			UI_ShotDerbyIngame.instance.Set_UseMissItem();
			return;
		}

		comboCount = 0;
		UI_ShotDerbyIngame.instance.Set_Combo(0);

		// During fever, a miss breaks the combo but leaves fever running.
		if(isFeverMode == false)
		{
			feverGage = 0f;
			UI_ShotDerbyIngame.instance.Set_FeverGage(0f);
		}
	}

	// 골 종류 + 거리, 콤보, 피버, 스페셜 볼, 아이템
	int Get_ShootScore(BasketBall_Shotderby ball, ShotderbyGoalType goalType)
	{
		// Example: a Clean goal from area 2, comboCount 3, in fever, with the special ball and the
		// point item gives 200 + 100 = 300, then ×12/10 = 360, ×2 = 720, ×2 = 1440, ×12/10 = 1728.
		// Integer division rounds down at each step.
		int score = 100;

		if(goalType == ShotderbyGoalType.GoalType_Clean)
		{
			score = 200;
		}
		else if(goalType == ShotderbyGoalType.GoalType_Bank)
		{
			score = 150;
		}

		// 먼 곳일수록 : 1이 가장 멀다
		score += (4 - Mathf.Clamp(ball.shootAreaIndex, 1, 4)) * 50;

		// 콤보 10% 씩, 최대 2배
		int comboBonus = comboCount - 1;
		if(comboBonus > 10)
		{
			comboBonus = 10;
		}
		score = score * (10 + comboBonus) / 10;

		if(ball.isFever)
		{
			score *= 2;
		}

		if(ball.isSpecial)
		{
			score *= 2;
		}

		if(useItemPoint)
		{
			score = score * 12 / 10;
		}

		return score;
	}

	//------------------------------------------------------------------------------
	void Start_Fever()
	{
		isFeverMode = true;
		feverRemainTime = feverTime;

		UI_ShotDerbyIngame.instance.Start_FeverMode();
		Sound_Manager.PlaySound_InGameBGMFever();
		Sound_Manager.PlaySound_Effect(SoundClipType.SoundClipType_Cheer1);
	}

	void End_Fever()
	{
		if(isFeverMode == false)
			return;

		isFeverMode = false;
		feverGage = 0f;
		feverRemainTime = 0f;

		UI_ShotDerbyIngame.instance.End_FeverMode();
		Sound_Manager.Stop_BGM2();
	}

	//------------------------------------------------------------------------------
	// 게임 종료 : 던진 공의 결과까지 보고 결과 화면
	IEnumerator Co_GameEnd()
	{
		End_Fever();
		UI_ShotDerbyIngame.instance.Set_Timer(0f, maxTime);
		Sound_Manager.PlaySound_Effect(SoundClipType.SoundClipType_AlaramFinish);

		float waitTime = 0f;
		// Waits at most 5 seconds of scaled time for the last shot to resolve.
		while(waitTime < 5f)
		{
			PlayerState_ShotDerby state = playerMe.currentState.stateType;

			// 새로 슛하지 못하게
			if(state == PlayerState_ShotDerby.ShotDerby_Dribble || state == PlayerState_ShotDerby.ShotDerby_Move)
			{
				// A player still dribbling or moving is sent to Result at once, so no new shot
				// starts after time-out.
				playerMe.ChangeToResult();
			}
			else if(flyingBallCount <= 0 && (state == PlayerState_ShotDerby.ShotDerby_Result || playerMe.ani.ballAnimationBone.childCount == 0))
			{
				break;
			}

			waitTime += Time.deltaTime;
			yield return null;
		}

		// Sent to Result again in case the 5 second limit ran out first.
		playerMe.ChangeToResult();

		yield return new WaitForSeconds(1f);

		Result_Single();
	}

	void Result_Single()
	{
		// One coin per 10 points, rounded down: 1728 points give 172 coins.
		int coin = curScore / 10;
		bool isBest = false;

		Account_GameData gameData = Account_Manager.instance.gameData;
		if(curScore > gameData.shotderbySingleBestScore)
		{
			// Written before IncrementCoin, whose save stores the best score as well.
			gameData.shotderbySingleBestScore = curScore;
			isBest = true;
		}

		// 코인과 함께 저장
		Account_Manager.instance.IncrementCoin(coin);

		UI_ShotDerbyIngame.instance.Init_SingleResult(curScore, coin, isBest);
	}

	//------------------------------------------------------------------------------
	// 결과 버튼 : 로비 씬을 다시 읽고 바로가기
	public void Result_Restart()
	{
		isRestart = true;
		Load_Lobby();
	}

	public void Result_Mode()
	{
		isShotderbyUI = true;
		Load_Lobby();
	}

	public void Result_Lobby()
	{
		Load_Lobby();
	}

	public void Result_MultiRestart()
	{
		isMultiRestart = true;
		Load_Lobby();
	}

	void Load_Lobby()
	{
		// Time scale is reset before leaving, and the non-additive load replaces the open scenes.
		Time.timeScale = 1f;
		Sound_Manager.Stop_BGM2();

		isPlaying = false;
		StopAllCoroutines();

		Application.LoadLevel("2. Game");
	}

	//------------------------------------------------------------------------------
	// 플레이어
	public void Set_PlayerToShootPos(int index)
	{
		// 아이템 선택, 튜터리얼 팝업 중에는 슛하지 못한다
		if(playerMe.currentState != null)
		{
			// Result keeps the player from shooting while it is placed; this is skipped before the
			// player's first state.
			playerMe.ChangeToResult();
		}

		playerMe.transform.position = shootPosArray[index];
		playerMe.curPosIndex = index;
		// Current and target spot both point at the new index.
		playerMe.movePosIndex = index;
		playerMe.transform.forward = playerMe.RotationToGoal();
	}

	//------------------------------------------------------------------------------
	// 카메라
	Quaternion Get_CameraRotation(Vector3 from, Vector3 to)
	{
		Vector3 dir = to - from;
		dir.y = 0f;

		// The direction is flattened first, so the look rotation is yaw only and cameraAngleOffset
		// adds the pitch.
		return Quaternion.Euler(Quaternion.LookRotation(dir).eulerAngles + cameraAngleOffset);
	}

	public void Set_CameraToShootPos(int index)
	{
		StopCamTween();

		Transform camTrans = InPlayManager.Instnace.gameViewCamera.transform;
		// Detached so that no parent moves the world position set below.
		camTrans.parent = null;

		Vector3 shootPos = shootPosArray[index];
		Quaternion rot = Get_CameraRotation(shootPos, goal.transform.position);

		// The offset is turned by the yaw toward the goal, which puts the camera behind the spot;
		// its height is then fixed at 2 above the spot.
		Vector3 pos = shootPos + rot * cameraOffset;
		pos.y = shootPos.y + cameraHeight;

		camTrans.position = pos;
		// Aimed again from the camera's own position, since that is off to the side of the spot.
		camTrans.rotation = Get_CameraRotation(pos, goal.transform.position);
	}

	// 슛할 때 공이 날아갈 곳을 본다
	public void CameraRotate()
	{
		StopCamTween();
		// Started by name so StopCamTween can stop it by the same name; any turn already running
		// is stopped first.
		StartCoroutine("Co_CameraRotate");
	}

	public void StopCamTween()
	{
		StopCoroutine("Co_CameraRotate");
	}

	IEnumerator Co_CameraRotate()
	{
		Transform camTrans = InPlayManager.Instnace.gameViewCamera.transform;
		Quaternion start = camTrans.rotation;
		Quaternion desti = Get_CameraRotation(camTrans.position, playerMe.goalPos);

		float t = 0f;
		while(t < 1f)
		{
			// t grows by twice the frame time, so the turn takes about half a second.
			t = Mathf.Clamp01(t + Time.deltaTime * 2f);
			camTrans.rotation = Quaternion.Lerp(start, desti, t);

			yield return null;
		}
	}
}
