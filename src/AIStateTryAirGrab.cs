/*
 * Runs a defender's jumping catch. ActionState plays the Rebound animation, and from the moment
 * enableRebound is set, FixedUpdate checks each physics step whether a free or passed ball is
 * within reach and takes it. After the animation ends, the state hands over to an after-action
 * state. CheckCondition never selects it, so it starts only through ChangeAIState_ToWanted.
 */
using UnityEngine;
using StateDictionary;

public class AIStateTryAirGrab : AIState 
{
	public float jumpReachHeight = 2.6f;		// 점프했을 때 손이 닿는 높이
	public float reboundRangeUnit = 0.1f;		// reboundUserRange(1 ~ 10.6) 한 단위의 거리

	bool isGrab = false;
	bool finishGrabAnimation = false;

	public override void InitState()
	{
		stateEnum = StateDictionary.AIState.AISTATE_TRYAIRGRAB;
	}

	public override bool Check_CanUserInputAction(UIEventEnum_Action action)
	{
		if(action == UIEventEnum_Action.UIGameEvent_Abutton){
			return true;
		}

		return false;
	}

	// 유저의 수비 점프로만 들어온다.
	public override bool CheckCondition()
	{
		return false;
	}

	void FixedUpdate()
	{
		if(player.inPlay.playState != StateDictionary.PlayState.PLAY){
			return;
		}

		// AnimationEvent_EnableRebound 부터 공을 잡을 수 있다.
		if(!isGrab && !finishGrabAnimation && player.animationControl.enableRebound){
			// The hands reach out while the grab window is open; Grab and StopState set them back
			// to 0.
			player.animationControl.leftHandWeight = 1f;
			player.animationControl.rightHandWeight = 1f;

			if(Check_Grab()){
				Grab();
			}
		}

		if(finishGrabAnimation && !CheckChildren()){
			aiSystem.ChangeAIState_AfterAction();
		}
	}

	public override void Callback_FinishAnimation(StateDictionary.PlayerAnimationState state)
	{
		if(state == StateDictionary.PlayerAnimationState.Rebound){
			finishGrabAnimation = true;
		}
	}

	bool Check_Grab()
	{
		BasketBall ball = player.ball;

		// 리바운드 (골대, 바닥에 맞은 공) 와 패스만
		if(ball.state != BallState.FREE && ball.state != BallState.PASS && ball.state != BallState.BOUNDPASS){
			return false;
		}

		// A ball reserved for another player by its actionPlayer, like one just knocked loose by a
		// steal, cannot be taken.
		if(ball.actionPlayer != null && ball.actionPlayer != player){
			return false;
		}

		Vector3 reachPoint = player.transform.position + Vector3.up * jumpReachHeight;
		// Reach is a sphere around a point jumpReachHeight above the feet; reboundUserRange 10
		// widens ballGrabDistance by 1.0 with the default unit.
		float range = AIStateGrabTheBall.ballGrabDistance + player.reboundUserRange * reboundRangeUnit;

		return Vector3.Distance(ball.transform.position, reachPoint) <= range;
	}

	void Grab()
	{
		BasketBall ball = player.ball;

		isGrab = true;

		if(player.teamID == TeamID.NORTH_TEAM)			ball.state = BallState.BELONG_TO_NORTH;
		else if(player.teamID == TeamID.SOUTH_TEAM)		ball.state = BallState.BELONG_TO_SOUTH;

		// While this bonus stays above 0, AIStateSteal rejects the new owner as a target.
		player.havingBallBonus = 3f;

		ball.Invoke_ClearActionPlayer();
		ball.rigidbody.useGravity = true;
		player.inPlay.UnCheck_Receiver();
		player.animationControl.Set_BallToDefaultBone();
		player.team.HaveBall(player);

		player.animationControl.leftHandWeight = 0f;
		player.animationControl.rightHandWeight = 0f;

		Debug.Log("air grab: " + player.name);

		if(player.team.isUserTeam){
			AndroidManager.instnace.GetTheBall_ToAndroid();
		}
	}

	public override void StopState()
	{
		// Ends a jump still in progress when the state is left early.
		if(player.animationControl.isJumping){
			player.animationControl.AnimationEvent_JumpEnd();
		}

		player.animationControl.enableRebound = false;
		player.animationControl.leftHandWeight = 0f;
		player.animationControl.rightHandWeight = 0f;

		isGrab = false;
		finishGrabAnimation = false;
	}

	public override void ActionState()
	{
		isGrab = false;
		finishGrabAnimation = false;

		player.movingControl.Stop();
		player.movingControl.ClearChase();

		player.animationControl.enableRebound = false;
		player.animationControl.CrossFade_StateName(StateDictionary.PlayerAnimationState.Rebound, 0.1f, false);
	}
}
