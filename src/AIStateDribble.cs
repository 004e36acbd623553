/*
 * Drives the ball carrier on offense by moving them to a point three units away, either toward
 * open space or blended toward the enemy goal; while the ball is out of play it walks them to
 * their team's throw-in spot instead. ActionState clears enableDribbleAnimation. The flag turns
 * true again when a LiftUpBall or Receive animation finishes, or when FixedUpdate sees neither
 * playing. Until then, user actions, movement and dribble animations are all held back.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIStateDribble : AIState
{
	/// <summary>
	/// Records which of the two target rules FixedUpdate used on its latest pass.
	/// </summary>
	public StateDictionary.MovingState movintState;
	
	/// <summary>
	/// Cosine of 60 degrees (0.5), set in InitState; a dot product above it means the nearest enemy
	/// lies within 60 degrees of the player's facing.
	/// </summary>
	private float dribbleCheckAngleValue;
	private Vector3 target;
	private bool enableDribbleAnimation;
	private float toTheGoalFactor = 3f;

	public AIStateDribble() 
	{		
	}	
	
    public override void InitState() 
	{
		this.stateEnum = StateDictionary.AIState.AISTATE_DRIBBLE;
		this.dribbleCheckAngleValue = Mathf.Cos(Mathf.PI/3f);
	}
			
	/// <summary>
	/// Order matters here. With throwing disabled, the A and B buttons are refused first. With the
	/// ball out of play, only Move and C press are refused and everything else passes, even before
	/// the pick-up animation ends. Otherwise every action waits for enableDribbleAnimation.
	/// </summary>
	public override bool Check_CanUserInputAction(UIEventEnum_Action action) 
	{	
		if(!this.player.inPlay.enableThrow)
		{
			if(action == UIEventEnum_Action.UIGameEvent_Abutton || action == UIEventEnum_Action.UIGameEvent_Bbutton)	return false;
			
		}
		if(this.player.ball.state == StateDictionary.BallState.OUT_OF_PLAY)
		{
			if(action == UIEventEnum_Action.UIGameEvent_Move || action == UIEventEnum_Action.UIGameEvent_CbuttonPress)
			{
				return false;
			}
			
			return true;
		}
		
		if(!this.enableDribbleAnimation)	return false;
				
		return true;
	}
	
	public override void Callback_FinishAnimation(StateDictionary.PlayerAnimationState state)
	{
		if(state == StateDictionary.PlayerAnimationState.LiftUpBall ||
			state == StateDictionary.PlayerAnimationState.Receive)
		{
			this.enableDribbleAnimation = true;
		}
	}
	
	public override void Callback_PlayRunAnimation()
	{
		if(enableDribbleAnimation)
		{
			StateDictionary.PlayerAnimationState aniState = StateDictionary.PlayerAnimationState.Dribble_Run;
			
			if(player.ball.state == StateDictionary.BallState.BELONG_TO_NORTH || 
				player.ball.state == StateDictionary.BallState.BELONG_TO_SOUTH)
			{
				if(aiSystem.prevStateEnum != StateDictionary.AIState.AISTATE_STEAL)
				{
					this.player.animationControl.Play_StateName(aniState, true);
				}
				else
				{
					this.player.animationControl.Play_StateName(aniState, true);
				}
			}
			else
			{
				this.player.animationControl.Play_StateName(aniState, true);
			}
			
			this.player.animationControl.Set_BallToAnimationBone();
		}
	}
	
	public override void Callback_PlayIdleAnimation()
	{
		if(this.enableDribbleAnimation)
		{
			StateDictionary.PlayerAnimationState aniState = StateDictionary.PlayerAnimationState.Dribble_Idle;
			Vector3 dir = this.player.transform.forward;
			Vector3 to = this.player.nearestEnemy.transform.position - this.player.transform.position;
			to.Normalize();
													
			// Example: an enemy 0.8 units straight ahead gives a dot of 1, above 0.5, so
			// Dribble_RunCheck plays; the same enemy at 1.2 units, or beyond 60 degrees to the
			// side, gives Dribble_Idle.
			if(Vector3.Distance(this.player.transform.position, this.player.nearestEnemy.transform.position) <= 1f && 
				Vector3.Dot(dir, to) > this.dribbleCheckAngleValue)
			{
				aniState = StateDictionary.PlayerAnimationState.Dribble_RunCheck;	
			}
			else
			{
				aniState = StateDictionary.PlayerAnimationState.Dribble_Idle;	
			}
			
			
			if(player.ball.state == StateDictionary.BallState.BELONG_TO_NORTH || 
				player.ball.state == StateDictionary.BallState.BELONG_TO_SOUTH)
			{
				if(aiSystem.prevStateEnum != StateDictionary.AIState.AISTATE_STEAL)
				{
					this.player.animationControl.Play_StateName(aniState, true);
				}
				else
				{
					this.player.animationControl.Play_StateName(aniState, true);
				}
			}
			else
			{
				this.player.animationControl.Play_StateName(aniState, true);
			}
			
			this.player.animationControl.Set_BallToAnimationBone();
		}
	}

	private void FixedUpdate()
	{
		// Fallback for when the finish callback is not received: once neither pick-up animation is
		// current, dribbling is unlocked.
		if(!this.enableDribbleAnimation)	this.enableDribbleAnimation = (!this.player.animationControl.IsCurState(StateDictionary.PlayerAnimationState.LiftUpBall) &&
											!this.player.animationControl.IsCurState(StateDictionary.PlayerAnimationState.Receive));
		
		// A user-controlled carrier is steered by input, so the AI only moves them while
		// backCourtSign is set.
		if(this.player.curUserInput && !this.player.backCourtSign)
		{	
			return;
		}
		
		if(!UI_GameEvent.Instance.enableEvent)	return;
		
		if(this.player.inPlay.playState != StateDictionary.PlayState.PLAY)	return;
		
		
		if(this.player.ball.state == StateDictionary.BallState.OUT_OF_PLAY && 
			!this.player.inPlay.gameRule.curHalfCourtViolation)
		{
			this.player.movingControl.LookAt(this.player.team.enemyGoal);
			Vector3 throwInPosition = this.player.transform.position;
			
			if(this.player.teamID == StateDictionary.TeamID.NORTH_TEAM)	throwInPosition = this.player.inPlay.northThrowIn.position;
			else if(this.player.teamID == StateDictionary.TeamID.SOUTH_TEAM)       throwInPosition = this.player.inPlay.southThrowIn.position;
			
			// Within 0.5 units of the spot, the method goes on to the checks below. Farther away,
			// it only walks there, and not until the pick-up animation has ended.
			if(Vector3.Distance(throwInPosition, this.player.transform.position) > 0.5f)
			{
				if(this.enableDribbleAnimation)
				{
					this.player.movingControl.MoveTo(throwInPosition);
				}
				
				return;
			}			
		}
		
			
		
		if(this.CheckChildren())	return;
		
		
		if(this.player.ball.state == StateDictionary.BallState.OUT_OF_PLAY)	return;
		
		int teamCnt = 0;
		
		for(LinkedListNode<PlayerInfo> node = this.player.neighbors.First; node != null; node = node.Next)
		{
			PlayerInfo p = node.Value;
			
			if(p.team == this.player.team)	teamCnt++;
			
		}
		
		// A tightly covered carrier (openDegree at most 2), or one right under the goal, goes
		// three units along openDirection instead of toward the goal.
		if(this.player.openDegree <= 2f || this.player.inPlay.zoneSystem.IsRightUnderTheGoal(this.player.transform.position))
		{
			this.target = this.player.openDirection * 3f + this.player.transform.position;
			movintState = StateDictionary.MovingState.TO_OPEN_SPACE;
		}
		else
		{
			float factor = this.toTheGoalFactor;
			
			// Goal weight: with no neighbours, a center gets 4.5, a forward 3 and a guard 1.5;
			// with n neighbours it shrinks to 3/(1+n), for example 1 for two neighbours.
			if(this.player.neighborCount == 0)
			{
				switch(this.player.playerPosition)
				{
				case StateDictionary.PlayerPosition.CENTER:
					factor = this.toTheGoalFactor * 1.5f;
					break;				
				case StateDictionary.PlayerPosition.GUARD:
					factor = this.toTheGoalFactor * 0.5f;
					break;				
				case StateDictionary.PlayerPosition.FORWARD:
					factor = this.toTheGoalFactor * 1f;
					break;				
				}
			}
			else
			{
				factor = this.toTheGoalFactor / (1 + this.player.neighborCount);									
			}
			
			// The blend is normalized, so the target lies three units from the player. For
			// example, openDirection (1,0,0), goal direction (0,0,1) and factor 1 add roughly
			// (2.12, 0, 2.12) to the position.
			this.target = this.player.transform.position + (this.player.openDirection + this.player.enemyGoalDirection * factor).normalized * 3f;
			movintState = StateDictionary.MovingState.TO_ENEMY_GOAL;
		}
			
		if(this.player.destinationBall)
		{
			// The target's height is replaced by the open-zone weight before both the marker and
			// MoveTo use it.
			this.target.y = this.player.zoneSystem.GetOpenZoneWeight(this.target, this.player);
			this.player.destinationBall.position = this.target;
		}
				
		if(this.enableDribbleAnimation)
		{
			this.player.movingControl.MoveTo(this.target);
			this.player.movingControl.LookAt(this.player.ball.transform);
		}
		
	}
	
	/// <summary>
	/// A pending pass vetoes this state even when the player holds the ball in play on offense.
	/// </summary>
	public override bool CheckCondition() 
	{
		if(this.player.shouldPass)	return false;
		
		if(this.player.ball.state != StateDictionary.BallState.OUT_OF_PLAY &&
			this.player.team.actionState == StateDictionary.TeamActionState.OFFENSE && 
			this.player.havingBall)
		{
			return true;
		}
		
		return false;
	}
	
	public override void StopState() 
	{
		this.enableDribbleAnimation = false;
		this.player.showOpenDiretion = false;
		this.player.movingControl.showDestination = false;
		
	}
	
	/// <summary>
	/// Starts locked until the pick-up or receive animation finishes. Takes possession for the
	/// team, faces the enemy goal during a throw-in, and drops earlier movement and chase.
	/// </summary>
	public override void ActionState() 
	{
		this.enableDribbleAnimation = false;
		
		if(this.player.inPlay.showDebugMode)
		{	
			this.player.movingControl.showDestination = true;
			this.player.showOpenDiretion = true;
		}
		
		this.player.havingBall = true;
		this.player.team.HaveBall(this.player);
		
		if(this.player.ball.state == StateDictionary.BallState.OUT_OF_PLAY)
		{
			this.player.movingControl.LookAt(this.player.team.enemyGoal.transform);
		}
		else
		{
			this.player.movingControl.ClearLookTarget();
		}
		
		this.player.movingControl.Stop();
		this.player.movingControl.ClearChase();
	}
}
