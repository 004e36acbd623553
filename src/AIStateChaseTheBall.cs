/*
 * Ball-chasing state, entered by the team's closest player on its own throw-in, by the pass
 * receiver, or on a free or jump ball by whoever is closest to the ball or to its landing spot.
 * FixedUpdate moves the player toward the ball or its landing point. It also estimates when the
 * ball comes within reach and starts a grab animation, tracked in ballGrabState until the finish
 * callback resets it. Difficulty data can make the AI stand still for a while instead of running
 * to a rebound's landing spot.
 */
using UnityEngine;
using StateDictionary;

public class AIStateChaseTheBall : AIState {
	public const float jumpMaxDistanceFromBall	= 0.7f;
	public const float jumpMinHeight			= 2.2f;
	public const float jumpMaxHeight			= 5.5f;
	public BallGrabState	ballGrabState;
	// for ignoring move to bound
	float	prevCheckIgnoreTime = 0f;
	float	startIgnoreReboundMoveTime = 0f;
	float	ignoreReboundMoveTime = 0f;

	#region 구현.
	public override void InitState()
	{
		stateEnum = StateDictionary.AIState.AISTATE_CHASETHEBALL;
	}
	
	
	public override bool Check_CanUserInputAction(UIEventEnum_Action action) {
		// During its own team's throw-in, the closest player's inputs are refused and FixedUpdate
		// drives its movement.
		if (player.team.closestToTheBall == player) {
			if (player.teamID == TeamID.NORTH_TEAM
				&& player.ball.state == BallState.THROW_IN_NORTH) {
				return false;
			} else if (player.teamID == TeamID.SOUTH_TEAM
						&& player.ball.state == BallState.THROW_IN_SOUTH) {
				return false;
			}
		}
		
		return true;
	}
	
	void LateUpdate()
	{
		if(player.amIreceiver) {
			// The threshold scales with the ball's ground velocity along ballDirection: a dot
			// product of -5 gives 3.5 units, and a positive dot product gives a negative
			// threshold.
			float 		threshold	= -Vector3.Dot(player.ball.groundVelocity, player.ballDirection) * jumpMaxDistanceFromBall;
			
			if(player.distanceFromBall < threshold) {
				Vector3		towardBall	= player.ball.groundPosition - player.transform.position;
				
				if(Vector3.Dot(towardBall, player.transform.right) > 0f) {
					player.animationControl.rightHandWeight = 1f;
					player.animationControl.leftHandWeight = 1f;

				} else {
					player.animationControl.rightHandWeight = 1f;
					player.animationControl.leftHandWeight = 1f;
				}
			}
		}
	}
	
	void FixedUpdate() {
		if(CheckChildren()) {
			return;
		}
		
		// A user-controlled player is moved here only when it is the closest one during its own
		// team's throw-in.
		if(player.curUserInput) {
			if(player.team.closestToTheBall == player) {
				if(player.teamID == TeamID.NORTH_TEAM 
					&& player.ball.state == BallState.THROW_IN_NORTH) {
					player.movingControl.MoveTo(player.ball.transform.position);
					
				} else if(player.teamID == TeamID.SOUTH_TEAM 
							&& player.ball.state == BallState.THROW_IN_SOUTH) {
					player.movingControl.MoveTo(player.ball.transform.position);
				}
			}

			return;
		}
		
		if(player.amIreceiver) {
			ChaseTheBall();
		
		} else {
			switch(player.ball.state) {
			case BallState.JUMP_BALL:
				break;
			case BallState.SHOOTING_BALL:
				// Holds position while a rising shot is inside the jump window and the ball has
				// been watched for over 0.3 s; otherwise keeps chasing.
				if((player.ballWatchingTime > 0.3f || player.amIreceiver)
					&& player.groundDistanceFromBall < jumpMaxDistanceFromBall
					&& player.ball.transform.position.y > jumpMinHeight
					&& player.ball.transform.position.y < jumpMaxHeight
					&& player.ball.rigidbody.velocity.y > 0f) {
					// nothing
				} else {
					ChaseTheBall();
				}
				break;
			default:
				if((player.ballWatchingTime > 0.3f || player.amIreceiver)
					&& player.groundDistanceFromBall < jumpMaxDistanceFromBall
					&& player.ball.transform.position.y > jumpMinHeight
					&& player.ball.transform.position.y < jumpMaxHeight) {
					// nothing
				} else {
					ChaseTheBall();
				}
				break;
			}
		}
	}
	
	
	public override void Callback_PlayRunAnimation()
	{
		if(ballGrabState == BallGrabState.NONE)
			player.animationControl.CrossFade_StateName(PlayerAnimationState.Run, 0.2f, true);
	}
	
	public override void Callback_PlayIdleAnimation()
	{
		if(ballGrabState == BallGrabState.NONE)
			player.animationControl.CrossFade_StateName(PlayerAnimationState.Idle, 0.1f, true);
	}
	
	
	#region 이동 관련.
	private void ChaseTheBall()														// 볼 쫒는 움직임.
	{
		BasketBall	ball = player.ball;
		player.movingControl.LookAt(ball.transform);
		
		if(!(player.groundDistanceFromBall < jumpMaxDistanceFromBall
			&& ball.transform.position.y > jumpMinHeight
			&& ball.transform.position.y < jumpMaxHeight)) {
			if (player.ballWatchingTime > 0.5f || player.amIreceiver) {
				// Grabs when the ball is expected within 0.3 s or is already within one unit; for
				// example t = 0.4 at a distance of 1.2 lowers the hands instead.
				float t = GetReachingTheBallTime();

				if ((t >= 0.0f && t < 0.3f) || player.distanceFromBall < 1.0f) {
					BallGrabAction(t);
				} else {
					player.animationControl.leftHandWeight = 0;
					player.animationControl.rightHandWeight = 0;
				}
			}
			
			// A ball above 2 or farther than 1.5 whose landing point is on the field is chased
			// through the landing point and the ignore roll; otherwise the player runs at the ball
			// itself.
			if(ball.transform.position.y > 2f || player.distanceFromBall > 1.5f) {
				if(player.zoneSystem.IsOnField(ball.landingPosition)) {
					Enable_CheckIgnoreReboundMove();
				} else {
					player.movingControl.MoveTo(ball.transform.position);
				}
			} else {
				player.movingControl.MoveTo(ball.transform.position);
			}
		}
	}


	void Enable_CheckIgnoreReboundMove(){
		// While an ignore window runs nothing is ordered, so the Stop from CheckIgnoreReboundMove
		// holds. After it, a new roll happens at most once per 2 s, and between rolls or during
		// throw-ins the player heads to the landing point.
		if (Time.realtimeSinceStartup - startIgnoreReboundMoveTime > ignoreReboundMoveTime) {
			if (Time.realtimeSinceStartup - prevCheckIgnoreTime <= 2f 
				|| player.ball.state == BallState.THROW_IN_NORTH
				|| player.ball.state == BallState.THROW_IN_SOUTH) {
				player.movingControl.MoveTo(player.ball.landingPosition);
			} else {
				CheckIgnoreReboundMove();
			}
		}
	}

	void CheckIgnoreReboundMove(){
		prevCheckIgnoreTime = Time.realtimeSinceStartup;
		
		// reboundIgnoreProbability acts as a percentage: 20 stops the player on about a fifth of
		// rolls, for a random time between reboundIgnoreTimeMin and reboundIgnoreTimeMax.
		float 	prob = Random.Range(0.1f, 100f);

		if (prob <= player.aiDifficultData.reboundIgnoreProbability) {
			startIgnoreReboundMoveTime = Time.realtimeSinceStartup;
			ignoreReboundMoveTime = Random.Range(player.aiDifficultData.reboundIgnoreTimeMin, player.aiDifficultData.reboundIgnoreTimeMax);
			
			player.movingControl.Stop();

		} else {
			startIgnoreReboundMoveTime = 0;
			ignoreReboundMoveTime = 0;
			
			player.movingControl.MoveTo(player.ball.landingPosition);
		}
	}

	public float GetReachingTheBallTime()							// 공이 우리팀에 접근하는 시간을 구함.
	{
		// Works relative to the player, using the ball's offset from a point 1.2 above the
		// player's transform; the squared distance at time t is a·t² + 2b·t + c.
		Vector3		spds	= player.ball.rigidbody.velocity - player.velocity;
		Vector3		dsts	= player.ball.transform.position - (player.transform.position + Vector3.up * 1.2f);
		
		float		a	= spds.sqrMagnitude;
		float		b	= Vector3.Dot(dsts, spds);
		float		c	= dsts.sqrMagnitude;
		
		float		param	= b * b - a * c;
		
		// Real roots of a·t² + 2b·t + c = 0 are contact times; the earlier root is returned when
		// not negative, otherwise the later one.
		if(param >= 0f) {
			float		t1	= (-b + Mathf.Sqrt(param)) / a;
			float		t2	= (-b - Mathf.Sqrt(param)) / a;
			
			if(t1 < t2) {
				if (t1 >= 0.0f) {
					return t1;
				} else {
					return t2;
				}

			} else {
				if (t2 >= 0.0f) {
					return t2;
				} else {
					return t1;
				}
			}
		} else {
			// -b/a is the time of closest approach. For offset (2,0,0) and relative velocity
			// (-4,0,2), a = 20, b = -8 and c = 4, giving t = 0.4 and a closest distance of about
			// 0.89, so 0.4 is returned. -1 means the ball never comes within one unit in the
			// future.
			param = b / -a;
			
			float		closestDistance = Mathf.Sqrt(a * param * param + 2f * b * param + c);
			
			if(param >= 0.0f && closestDistance < 1f)
				return param;
			else
				return -1.0f;
		}
	}
	#endregion
	// 볼 잡기 관련.
	private void BallGrabAction(float t)
	{
		// A grab starts only from NONE; finishing LiftUpBall or Receive, entering this state or
		// leaving it sets NONE again.
		if(ballGrabState != BallGrabState.NONE)
			return;
		
		player.animationControl.leftHandWeight = 1f;
		player.animationControl.rightHandWeight = 1f;

		// Height at t is extrapolated from the current vertical velocity. Above 2 gives an air
		// catch, below 0.55 a lift from the floor, and otherwise a direct receive; the last two
		// need the ball to have no actionPlayer.
		float curY = Mathf.Abs(player.ball.transform.position.y + player.ball.rigidbody.velocity.y * t);
		
		if (curY > 2.0f) {
			ballGrabState = BallGrabState.AIR_CATCH;

			// 공 잡기
		} else if (curY < 0.55f && player.ball.actionPlayer == null) {
			ballGrabState = BallGrabState.LIFT_UP;
			player.ball.Set_LiftActionPlayer(player);
			player.animationControl.CrossFade_StateName(PlayerAnimationState.LiftUpBall, 0.1f, false);
			
			// 공 받기
		} else if (player.ball.actionPlayer == null) {
			ballGrabState = BallGrabState.DIRECT_RECEIVE;
			player.ball.Set_ActionPlayer(player);
			player.animationControl.CrossFade_StateName(PlayerAnimationState.Receive, 0.1f, false);

		} else {
			player.animationControl.leftHandWeight = 0f;
			player.animationControl.rightHandWeight = 0f;
		}
	}
	#endregion
	
	#region 상태전이
	
	
	
	public override bool CheckCondition()
	{
		if(player.teamID == TeamID.NORTH_TEAM)
		{
			// Throw-in rules come first: a player never enters on the other side's throw-in, and
			// on its own throw-in the closest player enters whatever the later checks say.
			if(player.ball.state == BallState.THROW_IN_SOUTH) return false;
			if(player.ball.state == BallState.THROW_IN_NORTH) // 스로우임 측면의 수비수가 공을 잡을 수 있도록 해야함.
			{
				if(player.team.closestToTheBall == player) return true;				// 가장 가까운 선수만 잡을 수 있도록 한다. [잡을 수 없다면 다른팀은 프리 - 다른 선수는 볼들어감.]
			}
		}
		else if(player.teamID == TeamID.SOUTH_TEAM)
		{
			if(player.ball.state == BallState.THROW_IN_NORTH) return false;
			if(player.ball.state == BallState.THROW_IN_SOUTH)
			{
				if(player.team.closestToTheBall == player) return true;				// 가장 가까운 선수만 잡을 수 있도록 한다. [잡을 수 없다면 다른팀은 프리 - 다른 선수는 볼들어감.]
			}
		}
		
		if(player.ball.state != BallState.OUT_OF_PLAY)
		{
			if(player.amIreceiver)	//제일 상태가 높아야 함.
			{
				return true;
			}
			
			for(int i = 0,				playercount = player.team.player.Length; 	// 누군진 모르겠지만 선수가 무조건 받아야 함 - 그렇지 않으면 이후 프레임에서 충돌로 인해 바뀜 => 어뷰징 방지...
					i < playercount;
					i++)
			{
				if(player.team.player[i].amIreceiver)
				{
					return false;
				}
			}
			
			if(player.ball.state == BallState.FREE || player.ball.state == BallState.JUMP_BALL)
			{
				if (player.team.closestToTheBall == player || 
					player.team.closestToTheBallLandingPosition == player ||
					player.amIreceiver) {
					
					return true;
				}
			}
		}
		
		return false;
	}
	
	public override void StopState()
	{
		prevCheckIgnoreTime = 0f;
		startIgnoreReboundMoveTime = 0f;
		ignoreReboundMoveTime = 0f;
		ballGrabState = BallGrabState.NONE;
		
		player.animationControl.leftHandWeight = 0f;
		player.animationControl.rightHandWeight = 0f;
		
		player.movingControl.ClearChase();
		
		// Leaving drops receiver status, so the team's other players can qualify again in
		// CheckCondition.
		player.amIreceiver = false;
		
		player.movingControl.LookAt(null);
	}
	
	public override void ActionState()
	{
		prevCheckIgnoreTime = 0f;
		startIgnoreReboundMoveTime = 0f;
		ignoreReboundMoveTime = 0f;
		ballGrabState = BallGrabState.NONE;
		
		if(player.amIreceiver) {
			player.movingControl.Stop();
			player.movingControl.ClearChase();
		}
	}
	
	public override void Callback_FinishAnimation(PlayerAnimationState state)
	{
		if (state == PlayerAnimationState.LiftUpBall || state == PlayerAnimationState.Receive) {
			ballGrabState = BallGrabState.NONE;
		}
	}
	#endregion	
}
