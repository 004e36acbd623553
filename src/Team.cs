using UnityEngine;
using System.Collections;

// 팀 : 공격/수비 전환, 공에 가장 가까운 선수, 유저 조종 선수, 패스 받을 선수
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

	void Update()
	{
		if(player == null || inPlay == null) {
			return;
		}
		closestToTheBall = null;
		closestToTheBallLandingPosition = null;
		float best = float.MaxValue, bestLanding = float.MaxValue;
		for(int i = 0; i < player.Length; i++) {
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

	// 공 소유
	public void HaveBall(PlayerInfo p)
	{
		for(int i = 0; i < player.Length; i++) {
			player[i].havingBall = player[i] == p;
		}
		ballOwner = p;
		havingBall = true;
		inPlay.ballOwner = p;
		actionState = StateDictionary.TeamActionState.OFFENSE;
		enemyTeam.Set_Defense();
	}

	public void LostBall()
	{
		for(int i = 0; player != null && i < player.Length; i++) {
			player[i].havingBall = false;
		}
		ballOwner = null;
		havingBall = false;
	}

	void Set_Defense()
	{
		LostBall();
		actionState = StateDictionary.TeamActionState.DEFENSE;
	}

	public void Change_UserInput(PlayerInfo p)
	{
		userPlayer = p;
	}

	public void Set_ReceivePlayer()
	{
	}

	public void BoosterOn()
	{
	}

	public void BoosterOff()
	{
	}

	public void Clear()
	{
		LostBall();
	}

	public void OffenseTimeOver()
	{
	}

	public void Quater_End()
	{
	}

	public void Quater_Start(StateDictionary.TeamID offenseTeam)
	{
	}

	public void GameFinish(bool isWin)
	{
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
