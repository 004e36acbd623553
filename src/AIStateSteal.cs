/*
 * Runs a defender's steal. CheckCondition lets an AI defender start a steal near a dribbling ball
 * owner, and ActionState plays the steal animation. The success roll happens once in Try_Steal,
 * either when the animation raises enableSteal or when the Steal animation ends. A success knocks
 * the ball loose toward the stealer's hands and puts the victim into the dribble-damaged state;
 * after the animation, Update hands over to an after-action state.
 */
using UnityEngine;
using StateDictionary;

public class AIStateSteal : AIState 
{
	public float stealDistance = 2f;		// 공 가진 선수와 이 거리 안이어야 스틸
	public float looseBallTime = 0.3f;		// 뺏은 공이 스틸한 선수 손까지 가는 시간

	PlayerInfo targetPlayer;

	bool isUserSteal = false;
	bool checkedSteal = false;
	bool finishStealAnimation = false;

	/// <summary>
	/// Realtime of the last AI attempt that passed every check, so timeScale does not slow this
	/// throttle.
	/// </summary>
	float prevTryStealTime = 0;

	public override void InitState()
	{
		stateEnum = StateDictionary.AIState.AISTATE_STEAL;
	}

	public override bool Check_CanUserInputAction(UIEventEnum_Action action)
	{
		if(action == UIEventEnum_Action.UIGameEvent_Abutton){
			return true;
		}

		return false;
	}

	public override bool CheckCondition()
	{
		// 유저는 B 버튼으로만 스틸
		if(player.curUserInput)
			return false;

		if(player.team.actionState == TeamActionState.OFFENSE){
			return false;
		}

		// An AI defender tries at most once per stealTryIntervalTime real seconds, counted from
		// the last accepted attempt; rejected checks never restart the interval.
		if(Time.realtimeSinceStartup - prevTryStealTime < player.stealTryIntervalTime){
			return false;
		}

		PlayerInfo target = player.team.enemyTeam.ballOwner;
		if(!Check_Target(target)){
			return false;
		}

		// 드리블 중인 선수만, 막 공을 잡은 선수는 제외
		if(target.aiSystem.currentState == null ||
		   target.aiSystem.currentState.stateEnum != StateDictionary.AIState.AISTATE_DRIBBLE ||
		   target.havingBallBonus > 0){
			return false;
		}

		prevTryStealTime = Time.realtimeSinceStartup;
		return true;
	}

	bool Check_Target(PlayerInfo target)
	{
		// Shared by CheckCondition and Try_Steal, so the target is checked again at the moment of
		// the roll; a shooting owner is never a target.
		if(target == null || !target.havingBall || target.actionState == PersonalActionState.SHOOT){
			return false;
		}

		// The ball must be held by one of the two teams, not loose or in flight.
		if(player.ball.state != BallState.BELONG_TO_NORTH && player.ball.state != BallState.BELONG_TO_SOUTH){
			return false;
		}

		// Distance is horizontal only: a target 1.5 units away on the ground passes with
		// stealDistance 2, whatever the height difference.
		Vector3 toTarget = target.transform.position - player.transform.position;
		toTarget.y = 0;

		return toTarget.magnitude <= stealDistance;
	}

	void Update()
	{
		if(player.inPlay.playState != StateDictionary.PlayState.PLAY){
			return;
		}

		// The flag is cleared as soon as it is read, and checkedSteal keeps a later event or the
		// animation end from rolling again.
		if(player.animationControl.enableSteal){
			player.animationControl.enableSteal = false;
			if(!checkedSteal){
				Try_Steal();
			}
			return;
		}

		// AI는 판정 전까지 공 가진 선수에게 파고든다.
		if(!checkedSteal && !isUserSteal && targetPlayer != null){
			Vector3 toTarget = targetPlayer.transform.position - player.transform.position;
			toTarget.y = 0;
			// The AI closes to a point 0.8 units short of the target on the line between them and
			// stops pushing once inside that distance.
			if(toTarget.magnitude > 0.8f){
				player.movingControl.MoveTo(targetPlayer.transform.position - toTarget.normalized * 0.8f);
			}
		}

		if(finishStealAnimation && !CheckChildren()){
			aiSystem.ChangeAIState_AfterAction();
		}
	}

	public override void Callback_FinishAnimation(StateDictionary.PlayerAnimationState state)
	{
		if(state == StateDictionary.PlayerAnimationState.Steal){
			// 애니메이션 이벤트가 없었으면 끝에서 판정
			if(!checkedSteal){
				Try_Steal();
			}
			finishStealAnimation = true;
		}
	}

	void Try_Steal()
	{
		checkedSteal = true;

		PlayerInfo target = player.team.enemyTeam.ballOwner;
		bool success = false;

		// A target that gained havingBallBonus since the attempt began, such as one who just
		// caught the ball, cannot be robbed.
		if(Check_Target(target) && target.havingBallBonus <= 0){
			float probability = player.stealSuccessProbability;

			if(isUserSteal){
				probability = player.stealUserSuccessProbability;

				// 유저는 공 가진 선수를 바라보고 있어야 한다.
				Vector3 toTarget = target.transform.position - player.transform.position;
				toTarget.y = 0;
				Vector3 forward = player.transform.forward;
				forward.y = 0;
				if(Vector3.Angle(forward, toTarget) > player.stealUserSuccessAngle){
					probability = 0;
				}
			}

			// Probability is a percentage: with 30, rolls from 0.1 to 30 succeed. With 0, set for
			// a user facing more than stealUserSuccessAngle away, no roll succeeds because the
			// lowest roll is 0.1.
			float randPercent = UnityEngine.Random.Range(.1f, 100f);
			success = randPercent <= probability;
		}

		Debug.Log("steal: " + player.name + (target != null ? " -> " + target.name : "") + (success ? " success" : " fail"));

		player.movingControl.Stop();

		if(success){
			Steal_Success(target);
		}
	}

	void Steal_Success(PlayerInfo target)
	{
		BasketBall ball = player.ball;

		target.havingBall = false;
		target.team.LostBall();

		// 공이 빠져 스틸한 선수 쪽으로 튄다.
		ball.transform.parent = null;
		ball.rigidbody.isKinematic = false;
		ball.rigidbody.useGravity = true;
		ball.enableBlockBall = false;
		ball.state = BallState.FREE;

		Vector3 handPoint = player.transform.position + player.transform.forward * 0.3f + Vector3.up * 1f;
		// Projectile launch that reaches handPoint after looseBallTime: displacement over time,
		// plus upward speed to cancel gravity. With gravity -9.81 and 0.3 s, that adds about 1.47
		// upward.
		ball.rigidbody.velocity = (handPoint - ball.transform.position) / looseBallTime - Physics.gravity * looseBallTime * 0.5f;

		// 잠시 스틸한 선수만 잡을 수 있다.
		ball.Set_ActionPlayer(player);

		target.aiSystem.ChangeAIState_ToWanted(StateDictionary.AIState.AISTATE_DRIBBLEDAMAGED, false);

		UI_InGame.instance.PlayerText_SetShootSpecial("STEAL", player.headBone, false);

		if(player.team.isUserTeam){
			AndroidManager.instnace.GetTheBall_ToAndroid();
		}
	}

	public override void StopState()
	{
		player.animationControl.enableSteal = false;
		isUserSteal = false;
		checkedSteal = false;
		finishStealAnimation = false;
		targetPlayer = null;

		player.movingControl.ClearLookTarget();
	}

	/// <summary>
	/// isUserSteal is fixed from curUserInput at entry, so a user steal skips the chase in Update
	/// and uses the user probability and facing check.
	/// </summary>
	public override void ActionState()
	{
		isUserSteal = player.curUserInput;
		checkedSteal = false;
		finishStealAnimation = false;

		player.movingControl.Stop();
		player.movingControl.ClearChase();

		// AI는 공 가진 선수를 바라본다.
		targetPlayer = player.team.enemyTeam.ballOwner;
		if(!isUserSteal && targetPlayer != null){
			player.movingControl.LookAt(targetPlayer.transform);
		}

		player.animationControl.PlaySteal();
	}
}
