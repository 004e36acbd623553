/*
 * Moves an attacking player who does not hold the ball. Each frame while play is live, Update
 * first hands control to the dribble state if the player has the ball. Otherwise, unless the user
 * is steering the player, it picks one of four movement targets from the player's distance to the
 * ball and locationDegree. It then moves the player there while he keeps facing the ball.
 * CheckCondition accepts this state for teammates during their own throw-in and for any player on
 * an attacking team who lacks the ball.
 */
using UnityEngine;

public class AIStateRoaming : AIState
{
	/// <summary>
	/// Update sets this to the kind of target it picked, so it reflects the most recent frame's
	/// branch.
	/// </summary>
	public StateDictionary.MovingState movintState;
	Vector3 target;

	/// <summary>
	/// Weight on the enemy-goal direction in the third branch of Update, scaled per position there.
	/// </summary>
	float toTheGoalFactor = 3;
	/// <summary>
	/// Once locationDegree is above this, the player stops pushing toward the goal and looks for
	/// open space instead.
	/// </summary>
	float offenseDegree = 3.8f;
	public override void InitState()
	{
		stateEnum = StateDictionary.AIState.AISTATE_ROAMING;
	}

	public override bool Check_CanUserInputAction(UIEventEnum_Action action)
	{
		if(action == UIEventEnum_Action.UIGameEvent_Move || action == UIEventEnum_Action.UIGameEvent_CbuttonPress){
			return true;
		}
		
		if(action == UIEventEnum_Action.UIGameEvent_Abutton){
			return true;
		}
			
		return false;
	}

	public override void Callback_PlayRunAnimation ()
	{
		player.animationControl.CrossFade_StateName(StateDictionary.PlayerAnimationState.Run, 0.1F, true);
	}

	public override void Callback_PlayIdleAnimation ()
	{
		player.animationControl.CrossFade_StateName(StateDictionary.PlayerAnimationState.Idle, 0.1F, true);	
	}

	void Update()
	{
		if(player.inPlay.playState != StateDictionary.PlayState.PLAY){
			return;
		}
		
		if(CheckChildren()){
			return;
		}
		
		// The right-hand parent test also catches a ball that is attached to the hand before
		// havingBall is set.
		if(player.havingBall || player.ball.transform.parent == player.rightHand.transform){
			player.team.HaveBall(player);
			aiSystem.ChangeAIState_ToWanted(StateDictionary.AIState.AISTATE_DRIBBLE, false);
			return;
		}
		
		// A user-steered player still reaches the dribble hand-off above but gets no automatic
		// movement.
		if(player.curUserInput){
			return;
		}
		//roaming
		if(player.groundDistanceFromBall > 8 && player != player.team.inBestPositionToAttack){
			movintState = StateDictionary.MovingState.TO_RECEIVING_BALL;
			target = (player.ballDirection + player.openDirection).normalized * 3 + player.transform.position;
		}else if(player.locationDegree > offenseDegree || player.inPlay.zoneSystem.IsRightUnderTheGoal(player.transform.position)){
			target = player.openDirection * 3 + player.transform.position;
			movintState = StateDictionary.MovingState.TO_OPEN_SPACE;
		}else if(player.locationDegree  >= 1 ){

			float factor = toTheGoalFactor;

			// Example with factor 3: CENTER gives 10.5, GUARD 1.5, FORWARD 3. Any other position
			// keeps 3, so centers lean hardest toward the goal.
			switch(player.playerPosition){
			case StateDictionary.PlayerPosition.CENTER:
				factor = toTheGoalFactor * 3.5f;
				break;
			case StateDictionary.PlayerPosition.GUARD:
				factor = toTheGoalFactor * 0.5f;
				break;
			case StateDictionary.PlayerPosition.FORWARD:
				factor = toTheGoalFactor * 1.0f;
				break;
			}

			target = player.transform.position + (player.openDirection + player.enemyGoalDirection * factor).normalized * 3;
			movintState = StateDictionary.MovingState.TO_ENEMY_GOAL;
		}else{
			// Deepest case (locationDegree below 1): the target is near the enemy goal, and only
			// its x is then chosen from teammates' planned spots.
			target = player.team.enemyGoal.transform.position + player.openDirection * 3;


			int playerLength = player.team.player.Length;
			
			bool normalLeft = true;
			bool normalRight = true;
			// A teammate whose destination x is above 1.5 clears normalLeft, and one below -1.5
			// clears normalRight. Teammates between -1.5 and 1.5 clear neither.
			for(int i = 0; i < playerLength; i++){
				if(player.team.player[i] != player){
					if(player.team.player[i].movingControl.groundDestination.x > 1.5f)
						normalLeft = false;
					else if(player.team.player[i].movingControl.groundDestination.x < -1.5f)
						normalRight = false;
				}
			}
			// Example: teammates headed to x = 3 and x = 0 clear only normalLeft, so target.x
			// becomes -5. If both flags are cleared, x stays 0.
			target.x = 0;
			if(normalLeft){
				target.x = 5;
			}else if(normalRight){
				target.x = -5;
			}
			
			movintState = StateDictionary.MovingState.TO_ENEMY_GOAL;
		}

		// Adjust the vertical position, so the player can track his location in zone well.
		if(player.destinationBall){
			target.y = player.zoneSystem.GetOpenZoneWeight(target, player);	
			
			player.destinationBall.position = target;
		}
			
		player.movingControl.MoveTo(target);
		player.movingControl.LookAt(player.ball.transform);
	}
	
	/// <summary>
	/// Called to ask whether this state should be entered; true on a throw-in or on offense without
	/// the ball.
	/// </summary>
	public override bool CheckCondition()
	{
		// 사용자가 직접 플레이어를 조작하는 상황에서는 이 상태를 거치지 않도록 한다.
		if(player.curUserInput || player.amIreceiver)
			return false;
		
		// During the player's own team's throw-in, every teammate except the one closest to the
		// ball roams.
		if(player.teamID == StateDictionary.TeamID.NORTH_TEAM){
			if(player.ball.state == StateDictionary.BallState.THROW_IN_NORTH
				&& player.team.closestToTheBall != player){
				return true;
			}
		}else if(player.teamID == StateDictionary.TeamID.SOUTH_TEAM){
			if(player.ball.state == StateDictionary.BallState.THROW_IN_SOUTH
				&& player.team.closestToTheBall != player){
				return true;
			}
		}
		
		
		// Otherwise the state applies to any player of an attacking team who does not hold the
		// ball.
		if(player.team.actionState == StateDictionary.TeamActionState.OFFENSE && !player.havingBall){
			return true;
		}
		return false;
	}

	public override void StopState ()
	{
	}
	
	public override void ActionState()
	{
	}

}
