/*
 * Back-court defence state: while play is on and no child takes over, each frame moves the player
 * to a spot chosen by its position. It is entered on the player's backCourtSign or on the throw-in
 * state named for the other side, and entering clears the sign.
 */
using UnityEngine;
using StateDictionary;

public class AIStateBackCourt : AIState{
	#region 구현.
	public override void InitState()
	{
		stateEnum = StateDictionary.AIState.AISTATE_BACKCOURT;
	}
	
	
	public override bool Check_CanUserInputAction(UIEventEnum_Action action) {
		// Only the A button input is accepted while this state is active.
		if (action == UIEventEnum_Action.UIGameEvent_Abutton) {
			return true;
		}
		
		return false;
	}
	
	void Update()
	{
		if(player.inPlay.playState != PlayState.PLAY) return;
		if(CheckChildren()) {
			return;
		}
		
		int		enemyMemberCount	= 0;
		float	leftMost			= 0f;
		
		Vector3	pos = Vector3.zero;
		PlayerInfo targetPlayer = null;

		Team	enemy = player.team.enemyTeam;

		switch(player.playerPosition)
		{
		case PlayerPosition.CENTER:
			// Center retreats straight to its own goal.
			player.movingControl.MoveTo(player.team.ourGoal.transform.position);
			break;
		case PlayerPosition.FORWARD:
			enemyMemberCount = enemy.player.Length;
			leftMost = -1000f;
			for (int memberIndex = 0; memberIndex < enemyMemberCount; memberIndex++) 
			{
				// Forward picks the enemy without the ball that has the largest locationDegree;
				// the guard case below uses the smallest.
				if(!enemy.player[memberIndex].havingBall 
					&& enemy.player[memberIndex].locationDegree > leftMost)
				{
					leftMost	= enemy.player[memberIndex].locationDegree;
					targetPlayer = enemy.player[memberIndex];
				}					
			}
			
			// Stands halfway between that enemy and the own goal: an enemy at (4,0,10) and a goal
			// at (0,0,14) give (2,0,12).
			pos = (targetPlayer.transform.position + player.team.ourGoal.transform.position) * 0.5f;
			player.movingControl.MoveTo(pos);
			break;
		case PlayerPosition.GUARD:
			enemyMemberCount = enemy.player.Length;
			leftMost = 1000f;
			
			for (int memberIndex = 0; memberIndex < enemyMemberCount; memberIndex++) 
			{
				if(!enemy.player[memberIndex].havingBall 
					&& enemy.player[memberIndex].locationDegree < leftMost)
				{
					leftMost	= enemy.player[memberIndex].locationDegree;
					targetPlayer = enemy.player[memberIndex];
				}
			}
			
			pos = (targetPlayer.transform.position + player.team.ourGoal.transform.position) * 0.5f;
			player.movingControl.MoveTo(pos);
			break;
		}
		
	}
	
	public override void Callback_PlayRunAnimation()
	{
		player.animationControl.CrossFade_StateName(PlayerAnimationState.Run, 0.2f, true);
	}
	
	public override void Callback_PlayIdleAnimation()
	{
		player.animationControl.CrossFade_StateName(PlayerAnimationState.Idle, 0.1f, true);
	}
	
	public override bool CheckCondition()
	{
		if(player.backCourtSign)
		{
			return true;
		}
		else
		{
			// North team enters on THROW_IN_SOUTH and south team on THROW_IN_NORTH.
			if(player.teamID == TeamID.NORTH_TEAM && player.ball.state == BallState.THROW_IN_SOUTH)
			{
				return true;
			}
			else if(player.teamID == TeamID.SOUTH_TEAM && player.ball.state == BallState.THROW_IN_NORTH)
			{
				return true;
			}
		}
		
		return false;
	}
	
	public override void StopState()
	{
	}
	
	public override void ActionState()
	{
		// Clearing the sign makes it trigger one entry; a later entry needs the sign set again or
		// a matching throw-in state.
		player.backCourtSign = false;
	}
	#endregion	
}
