/*
 * Block state for a defender, entered when the defended opponent starts a shot in front of the
 * player and a roll against blockProbability passes. Entering stops movement and starts JumpBlock,
 * which jumps and, once the ball raises enableBlockBall, deflects it toward the nearest teammate.
 * FixedUpdate leaves after the jump has started and landed, to ManMarking during a shot and
 * ChaseTheBall otherwise. StopState ends the coroutine and resets colliders, hand weights and jump
 * flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using StateDictionary;

public class AIStateBlcok : AIState {
	/// <summary>
	/// Half-angle in degrees of the cone, centred on the shooter-to-goal line, inside which this
	/// player must stand to block.
	/// </summary>
	public	float		blockAngle	= 30f;
	private bool		enableCheckChild;
	private bool		isUserInputBlock;
	private float		enterTime;
	
	public PlayerInfo			targetPlayer;
	public PersonalActionState	prevTargetState;

	#region 구현.
	public override void InitState() {
		stateEnum = StateDictionary.AIState.AISTATE_BLOCK;
	}
	
	
	public override bool Check_CanUserInputAction(UIEventEnum_Action action) {
		if (action == UIEventEnum_Action.UIGameEvent_Abutton) {
			return true;
		}
		
		return false;
	}
	
	void FixedUpdate() {
		// After five real-time seconds in the state, only child states can move it on; the
		// ManMarking or ChaseTheBall fallback is no longer taken.
		if (Time.realtimeSinceStartup - enterTime > 5.0f) {
			CheckChildren();
			return;

		} else {
			// enableCheckChild turns true once the jump begins, so together with the isJumping
			// test this waits for the landing.
			if(enableCheckChild && ! player.animationControl.isJumping)
			{
				if(CheckChildren()) {
					return;
				}
				
				if(player.ball.state == BallState.SHOOTING_BALL)
				{
					player.aiSystem.ChangeAIState_ToWanted(StateDictionary.AIState.AISTATE_MANMARKING, false);

				} else {
					player.aiSystem.ChangeAIState_ToWanted(StateDictionary.AIState.AISTATE_CHASETHEBALL, false);
				}
			}
		}
	}
	
	public override bool CheckCondition()
	{
		if(player.curUserInput)	return false;
		
		if(Check_Target()) {
			// A passing check halts movement before ChangeTo runs.
			player.movingControl.Stop();
			return true;
		}
		
		return false;
	}
	
	private bool Check_Target()
	{
		Vector3 goalCenter = player.team.ourGoal.position;		goalCenter.y = 0f;
		float	distFromGoal	=	Vector3.Distance(player.transform.position, goalCenter);

		Vector3 goalPos = player.team.ourGoal.position;
		// Checks only when the player is more than one unit from the goal centre and nearer the z
		// = 0 line than the goal is.
		if(distFromGoal > 1.0f && Mathf.Abs(goalPos.z) > Mathf.Abs(player.transform.position.z)) {
			targetPlayer = Get_DefenceTargetPlayer();
			
			if(targetPlayer != null)
			{
				// Reacts only on the frame the target switches into SHOOT; prevTargetState is
				// updated on every path below, so one shot gives at most one roll.
				if(targetPlayer.actionState == PersonalActionState.SHOOT && prevTargetState != PersonalActionState.SHOOT)
				{
					if (! CheckProbability()) {
						prevTargetState = targetPlayer.actionState;
						
						return false;
					}

					Vector3 vecTargetToGoal = targetPlayer.team.enemyGoal.transform.position - targetPlayer.transform.position;	vecTargetToGoal.y = 0f;
					Vector3 vecTargetToThis = player.transform.position - targetPlayer.transform.position;				vecTargetToThis.y = 0f;
					
					float	distTargetToThis = vecTargetToThis.magnitude;
					float	angleTarget = Vector3.Dot(vecTargetToThis.normalized, vecTargetToGoal.normalized);
					
					// Cos 30° is about 0.866, so the player must lie within 30 degrees of the
					// shooter-to-goal direction and within 2.5 units.
					if(angleTarget >= Mathf.Cos(blockAngle*Mathf.Deg2Rad))
					{
						if(distTargetToThis <= 2.5f )
						{
							prevTargetState = targetPlayer.actionState;
							
							return true;
						}
						else
						{
							prevTargetState = targetPlayer.actionState;
							return false;
						}
					}
				}

				prevTargetState = targetPlayer.actionState;
			}
		}
		
		return false;
	}
	
	public override void StopState()
	{
		player.Set_ColliderSig(false);
		isUserInputBlock = false;

		player.ball.enableBlockBall		= false;
		
		if(player.animationControl.isJumping)
		{
			player.animationControl.AnimationEvent_JumpEnd();
		}
		
		player.animationControl.leftHandWeight = 0.0f;
		player.animationControl.rightHandWeight = 0.0f;
		
		StopCoBlcok();
		player.animationControl.blockJump = false;
		player.animationControl.transform.localPosition = Vector3.zero;	// 보정해준다.
	}

	bool CheckProbability(){
		// Integer Range excludes its maximum, so prob runs from 1 to 100; a blockProbability of 30
		// passes on 30 of the 100 values.
		int 	prob = Random.Range(1, 100 + 1);

		if (prob <= player.blockProbability) {
			return true;		// 체크 했음.

		}	else	{
			return false;		// 체크 안함.
		}
	}
	
	public override void ActionState()
	{
		enterTime = Time.realtimeSinceStartup;

		player.ball.enableBlockBall		= false;
		// A state entered from user control jumps without the 0.2 s AI delay in JumpBlock.
		isUserInputBlock = isUserInputChange;
		player.movingControl.ClearChase();
		player.movingControl.Stop();
		StopCoBlcok();
		
		targetPlayer = null;
		
		//블락동작
		player.movingControl.LookAt(player.ball.transform);
		
		StartCoroutine("JumpBlock");
	}
	
	private void StopCoBlcok()
	{
		// This also stops JumpBlock, which ActionState started.
		StopAllCoroutines();
		targetPlayer = null;
		
		enableCheckChild = false;
	}
	
	private IEnumerator WaitTargetShot()
	{
		while(true)
		{
			if(player.ball.state == BallState.SHOOTING_BALL)
			{
				break;
			}
			yield return null;
		}
		
		enableCheckChild = true;
	}
	
	private IEnumerator JumpBlock()
	{
		if (isUserInputBlock == false) {
			yield return new WaitForSeconds (0.2f);		// 딜레이 주고.
		}
		
		player.movingControl.Stop();
		player.movingControl.LookAt(null);
		player.animationControl.CrossFade_StateName(PlayerAnimationState.Jump, 0.1f, false);
		player.animationControl.blockJump = true;
		player.Set_ColliderSig(true);
		
		// Waits until the animation reports isJumping before the state may be left.
		while(true)
		{
			if(player.animationControl.isJumping)
			{
				enableCheckChild = true;	// CheckChildren함수의 ChangeTo가 IsJumping이 false인것을 이용해 판단 하기 때문에 들어간 변수.
				player.animationControl.leftHandWeight = 0f;
				player.animationControl.rightHandWeight = 0f;
				break;
			}
			
			yield return null;
		}
		
		while(true)
		{
			// The ball gets a horizontal velocity of 5 toward the nearest teammate, and a block by
			// the user team is reported and counted for the daily mission of the current game
			// mode.
			if(player.ball.enableBlockBall) 
			{
				if (player.nearestTeamMate != null) {
					BasketBall	ball = player.ball;
					
					Vector3		toTeamMate = player.nearestTeamMate.transform.position - ball.transform.position;
					toTeamMate.y = 0f;
					toTeamMate = toTeamMate.normalized * 5f;

					ball.rigidbody.velocity = toTeamMate;
					UI_InGame.instance.PlayerText_SetShootSpecial("BLOCK", player.headBone, false);
					
					if (player.team.isUserTeam) {
						AndroidManager.instnace.Block_ToAndroid();
						//데일리미션
						if(InPlayManager.Instnace.gameMode == GameModeState.SINGLE)
						{
							Account_Manager.instance.IncreamentDailyMission(MissionType.Single_Block);
						}
						else
						{
							Account_Manager.instance.IncreamentDailyMission(MissionType.Career_Block);
						}
					}
				}

				// Cleared so one contact gives one deflection; the coroutine then ends.
				player.ball.enableBlockBall = false;
				break;
			}
			
			yield return null;
		}
	}
	#endregion	
}
