/*
 * Every frame it picks the players nearest the ball and nearest its landing spot, scores players
 * for attacking position, and flags AI carriers that should pass. While it attacks with the ball,
 * it also applies the half-court and offence-time rules. HaveBall is the ownership switch: it
 * marks the owner, makes this team offence, calls enemyTeam.LostBall, and updates the user's pad
 * and pass targets. Change_UserInput and Set_ReceivePlayer move user control and keep
 * receivePlayer_A and receivePlayer_B as the other two teammates. Booster, quarter and finish
 * calls reset or place players through movingControl and aiSystem.
 */
using UnityEngine;
using System.Collections;

// 팀 : 공격/수비 전환, 공에 가장 가까운 선수, 공격하기 가장 좋은 선수, 유저 조종 선수, 패스 받을 선수
public class Team : MonoBehaviour
{
	public StateDictionary.TeamID team;
	public StateDictionary.TeamActionState actionState = StateDictionary.TeamActionState.DEFENSE;
	public InPlayManager inPlay;
	public Team enemyTeam;
	public Transform ourGoal;
	public Transform enemyGoal;
	public bool isUserTeam = false;

	public PlayerInfo[] player;
	public PlayerInfo guard;
	public PlayerInfo forward;
	public PlayerInfo center;

	public PlayerInfo ballOwner;
	public bool havingBall = false;
	public PlayerInfo closestToTheBall;
	public PlayerInfo closestToTheBallLandingPosition;
	public PlayerInfo inBestPositionToAttack;
	public PlayerInfo userPlayer;
	public PlayerInfo receivePlayer_A;
	public PlayerInfo receivePlayer_B;
	public PlayerInfo passReceiver;

	public float boosterSpeedRate = 1.5f;
	/// <summary>
	/// Guards the booster so the multiply and the divide each apply once; a repeated BoosterOn
	/// would otherwise compound to 1.5×1.5.
	/// </summary>
	private bool isBooster = false;

	void Update()
	{
		Update_ClosestToTheBall();
		Update_BestPositionToAttack();

		// 공을 가지고 공격중일 때 하프코트, 공격 시간 규칙
		if(inPlay.playState == StateDictionary.PlayState.PLAY && actionState == StateDictionary.TeamActionState.OFFENSE && havingBall) {
			inPlay.gameRule.GameRule_HalfCourtViolation(this);
			// havingBall is read again, so the offence-time rule runs only if the team still holds
			// the ball after the half-court check.
			if(havingBall) {
				inPlay.gameRule.GameRule_OffenseSecond(this);
			}
		}

		// 화면 밖의 유저 선수 화살표
		if(isUserTeam && userPlayer != null && inPlay.gameViewCamera.gameObject.activeInHierarchy) {
			inPlay.root_InGameUI.ArrowToPlayer_SetPlayer(userPlayer, inPlay.gameViewCamera.camera);
		}
	}

	void Update_ClosestToTheBall()
	{
		float best = float.MaxValue, bestLanding = float.MaxValue;
		for(int i = 0; i < player.Length; i++) {
			// Ground-plane squared distances give the same ordering as real distances, without a
			// square root.
			Vector3 toBall = inPlay.ball.transform.position - player[i].transform.position;	toBall.y = 0f;
			if(toBall.sqrMagnitude < best) {
				best = toBall.sqrMagnitude;
				closestToTheBall = player[i];
			}
			Vector3 toLanding = inPlay.ball.landingPosition - player[i].transform.position;	toLanding.y = 0f;
			if(toLanding.sqrMagnitude < bestLanding) {
				bestLanding = toLanding.sqrMagnitude;
				closestToTheBallLandingPosition = player[i];
			}
		}
	}

	// 골대에 가깝고 수비가 없을수록 좋은 위치, 공을 가진 선수는 보너스
	void Update_BestPositionToAttack()
	{
		float best = float.MinValue;
		for(int i = 0; i < player.Length; i++) {
			// openDegree is capped at 4, so open space beyond that stops outweighing closeness to
			// goal. Example: 4 from goal (6) with 2.5 open scores 8.5; holding the ball with a 0.5
			// bonus adds 1.5, making 10.
			float value = player[i].locationDegree + Mathf.Min(player[i].openDegree, 4f);
			if(player[i].havingBall) {
				value += player[i].havingBallBonus + 1f;
			}
			if(value > best) {
				best = value;
				inBestPositionToAttack = player[i];
			}
		}
		for(int i = 0; i < player.Length; i++) {
			// Only AI-controlled carriers that are not the best attacker are told to pass.
			player[i].shouldPass = player[i].havingBall && !player[i].curUserInput && player[i] != inBestPositionToAttack;
		}
	}

	// 공 소유 : 공격팀, 상대는 수비팀
	public void HaveBall(PlayerInfo p)
	{
		for(int i = 0; i < player.Length; i++) {
			// Only p gets true; passing null clears every player's flag.
			player[i].havingBall = player[i] == p;
		}
		// Captured before actionState is overwritten. A pass within an attacking team sends null
		// to VirtualPad_SetOffenseUI instead of this.
		bool wasOffense = actionState == StateDictionary.TeamActionState.OFFENSE;
		ballOwner = p;
		havingBall = true;
		inPlay.ballOwner = p;
		actionState = StateDictionary.TeamActionState.OFFENSE;
		// The enemy gives up the ball before becoming the defence. Its LostBall leaves
		// inPlay.ballOwner alone because that now holds p.
		enemyTeam.LostBall();
		enemyTeam.actionState = StateDictionary.TeamActionState.DEFENSE;
		inPlay.UnCheck_Receiver();

		if(isUserTeam) {
			inPlay.root_InGameUI.VirtualPad_SetOffenseUI(wasOffense ? null : this);
			Change_UserInput(p);
		} else if(enemyTeam.isUserTeam) {
			inPlay.root_InGameUI.VirtualPad_SetDefneseUI(enemyTeam);
			inPlay.root_InGameUI.PlayerText_ClearReceiveTarget();
		}
	}

	public void LostBall()
	{
		for(int i = 0; player != null && i < player.Length; i++) {
			player[i].havingBall = false;
			player[i].shouldPass = false;
		}
		// InPlayManager's owner is cleared only while it is still this team's owner, so a new
		// owner set by the other team survives.
		if(inPlay != null && ballOwner != null && inPlay.ballOwner == ballOwner) {
			inPlay.ballOwner = null;
		}
		ballOwner = null;
		havingBall = false;
	}

	// 유저 조종 선수 변경
	public void Change_UserInput(PlayerInfo p)
	{
		if(p == null) {
			return;
		}
		// The previous user player goes back to AI first; reselecting the same player skips this
		// but still reapplies user input.
		if(userPlayer != null && userPlayer != p) {
			userPlayer.GetComponent<Player_InputController>().ChangeTo_AI();
		}
		userPlayer = p;
		p.GetComponent<Player_InputController>().ChangeTo_UserInput();
		Set_ReceivePlayer();
	}

	// 패스 버튼 A, B 로 받을 두 팀원
	public void Set_ReceivePlayer()
	{
		if(userPlayer == null) {
			return;
		}
		// 패스한 선수는 누른 버튼의 자리로 (OffenseAction_Pass), 나머지는 그대로 둔다
		if(receivePlayer_A == userPlayer || receivePlayer_A == receivePlayer_B) receivePlayer_A = null;
		if(receivePlayer_B == userPlayer) receivePlayer_B = null;
		for(int i = 0; i < player.Length; i++) {
			if(player[i] == userPlayer || player[i] == receivePlayer_A || player[i] == receivePlayer_B) continue;
			if(receivePlayer_A == null) receivePlayer_A = player[i];
			else if(receivePlayer_B == null) receivePlayer_B = player[i];
		}
		// Receive markers are redrawn only when the user's team attacks and both slots are filled.
		if(isUserTeam && actionState == StateDictionary.TeamActionState.OFFENSE && receivePlayer_A != null && receivePlayer_B != null) {
			inPlay.root_InGameUI.PlayerText_ClearReceiveTarget();
			inPlay.root_InGameUI.PlayerText_SetReceiveTarget(receivePlayer_A.headBone, receivePlayer_B.headBone, inPlay.gameViewCamera.camera);
		}
	}

	// 부스터 : 빨라지고 잔상 효과
	public void BoosterOn()
	{
		if(isBooster) {
			return;
		}
		isBooster = true;
		Set_Booster(boosterSpeedRate, true);
	}

	public void BoosterOff()
	{
		if(!isBooster) {
			return;
		}
		isBooster = false;
		// Dividing undoes the multiply (speed 4 → 6 → 4), as long as boosterSpeedRate is not
		// changed while the booster is on.
		Set_Booster(1f / boosterSpeedRate, false);
	}

	void Set_Booster(float rate, bool sig)
	{
		for(int i = 0; i < player.Length; i++) {
			// Changes the movingControl base speeds in place, which is why on and off must stay
			// paired.
			player[i].movingControl.forwardSpeed *= rate;
			player[i].movingControl.dribbleSpeed *= rate;
			BoosterEffect effect = player[i].GetComponentInChildren<BoosterEffect>();
			if(effect != null) {
				effect.enabled = sig;
			}
		}
	}

	public void Clear()
	{
		LostBall();
		passReceiver = null;
		for(int i = 0; i < player.Length; i++) {
			player[i].amIreceiver = false;
			// 공을 가졌던 선수도 드리블을 끝낸다 (멈출 때 풀린 공을 다시 손에 붙이지 않도록)
			if(player[i].aiSystem.currentState != null && player[i].aiSystem.currentState.stateEnum == StateDictionary.AIState.AISTATE_DRIBBLE) {
				player[i].aiSystem.ChangeAIState_ToWanted(StateDictionary.AIState.AISTATE_CHASETHEBALL, false);
			}
			player[i].movingControl.AllClear();
		}
	}

	// 공격 시간 초과 : 공을 놓친 팀의 유저 패드는 수비로
	public void OffenseTimeOver()
	{
		actionState = StateDictionary.TeamActionState.DEFENSE;
		Debug.Log("game: " + team + " offense time over");
		if(isUserTeam) {
			inPlay.root_InGameUI.VirtualPad_SetDefneseUI(this);
			inPlay.root_InGameUI.PlayerText_ClearReceiveTarget();
		}
	}

	public void Quater_End()
	{
		BoosterOff();
		Clear();
	}

	// 쿼터 시작 : 공격팀은 스로인 위치, 수비팀은 자기 골대 앞
	public void Quater_Start(StateDictionary.TeamID offenseTeam)
	{
		bool isOffense = team == offenseTeam;
		Transform throwIn = team == StateDictionary.TeamID.NORTH_TEAM ? inPlay.northThrowIn : inPlay.southThrowIn;
		// Points from our goal toward the world origin, flattened to the ground plane.
		Vector3 toCenter = -ourGoal.position;	toCenter.y = 0f;
		toCenter.Normalize();
		for(int i = 0; i < player.Length; i++) {
			// Perpendicular to toCenter; (i-1) gives -1, 0 and 1, so three players spread 2.5
			// units to each side.
			Vector3 side = new Vector3(toCenter.z, 0f, -toCenter.x) * (i - 1) * 2.5f;
			// Attackers line up 1, 2.5 and 4 units in from the throw-in; defenders stand 2.5, 3.5
			// and 4.5 units out from their goal.
			Vector3 pos = isOffense ? throwIn.position + toCenter * (1f + i * 1.5f) + side : ourGoal.position + toCenter * (2.5f + i) + side;
			pos.y = 0f;
			player[i].movingControl.SetPosition(pos);
			player[i].transform.LookAt(pos + toCenter);
		}
		actionState = isOffense ? StateDictionary.TeamActionState.OFFENSE : StateDictionary.TeamActionState.DEFENSE;
		// 공격팀 가드가 스로인 자리에서 공을 들고 시작한다
		if(isOffense) {
			// The guard is moved after the loop, overriding its lineup slot so it starts on the
			// throw-in spot.
			guard.movingControl.SetPosition(throwIn.position);
			guard.animationControl.Set_BallToDefaultBone();
			HaveBall(guard);
			guard.aiSystem.ChangeAIState_ToWanted(StateDictionary.AIState.AISTATE_DRIBBLE, false);
		}
	}

	// 경기 종료 : 유저 팀은 입력도 끝낸다
	public void GameFinish(bool isWin)
	{
		BoosterOff();
		Clear();
		if(isUserTeam) {
			// Input ends only for the user's team; the user player is handed back to AI after
			// that.
			Input_Manager.Instance.GameEnd();
			if(userPlayer != null) {
				userPlayer.GetComponent<Player_InputController>().ChangeTo_AI();
			}
			inPlay.root_InGameUI.ArrowToPlayer_Disalble();
			inPlay.root_InGameUI.PlayerText_ClearReceiveTarget();
		}
		Debug.Log("game: " + team + (isWin ? " wins" : " loses"));
	}

	public void OffenseFromDefense_ToAndroid()
	{
		if(isUserTeam) AndroidManager.instnace.OffenseFromDefense_ToAndroid();
	}

	public void DefenseFromOffense_ToAndroid()
	{
		if(isUserTeam) AndroidManager.instnace.DefenseFromOffense_ToAndroid();
	}
}
