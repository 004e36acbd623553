/*
 * Detects when a player gains the ball and takes possession for them. CheckCondition does the
 * detection and, on success, calls HaveBall itself, so the ball and team state change during the
 * check. Update then passes straight on to startOffense on every frame the state runs.
 */
using UnityEngine;

public class AIStateGrabTheBall : AIState
{		
	public const float ballGrabMaxHeight = 1.9f;
	public const float ballGrabDistance = 1f;
	
	public AIState startOffense;
	public StateDictionary.BallGrabState ballGrabState;
	public float ballSpeed = 10f;
	public float enableViewAngle = 30f;
	
	private BasketBall ball;
	
	public AIStateGrabTheBall() 
	{		
	}	
	
    public override void InitState() 
	{
		this.stateEnum = StateDictionary.AIState.AISTATE_GRABTHEBALL;
	}
			
	public override bool Check_CanUserInputAction(UIEventEnum_Action action) 
	{
		return false;
	}
	
    private void Update() 
	{
		this.ChangeTo(this.startOffense);
	}
		
	public override bool CheckCondition() 
	{
		// A throw-in can only be picked up by the team it belongs to: from under 0.7 units ground
		// distance, with the ball at most 1 unit high, and not claimed by another player.
		if(this.player.ball.state == StateDictionary.BallState.THROW_IN_NORTH)
		{
			if(this.player.teamID == StateDictionary.TeamID.NORTH_TEAM)	
			{
				if(this.player.groundDistanceFromBall < 0.7f)
				{
					if(this.player.ball.transform.position.y <= 1f)
					{
						if(!this.player.ball.actionPlayer ||
							this.player.ball.actionPlayer == this.player)
						{
							HaveBall();
							return true;
						}
					}
				}
			}
			
			return false;
		}
		else if(this.player.ball.state == StateDictionary.BallState.THROW_IN_SOUTH)
		{
			if(this.player.teamID == StateDictionary.TeamID.SOUTH_TEAM)	
			{
				if(this.player.groundDistanceFromBall < 0.7f)
				{
					if(this.player.ball.transform.position.y <= 1f)
					{
						if(!this.player.ball.actionPlayer ||
							this.player.ball.actionPlayer == this.player)
						{
							HaveBall();
							return true;
						}
					}
				}
			}
			
			return false;
		}
		else if(this.player.ball.state == StateDictionary.BallState.JUMP_BALL)
		{
			return false;
		}
		
		// A loose ball needs at least 0.1 s of watching and a facing dot above 0.1 toward it, but
		// a designated receiver skips both checks.
		if(this.player.ballWatchingTime < 0.1f && !this.player.amIreceiver)	return false;
		
		if(Vector3.Dot(this.player.transform.forward, this.player.ballDirection) <= 0.1f && !this.player.amIreceiver)	return false;
		
		if(this.player.ball.state == StateDictionary.BallState.FREE || 
			this.player.ball.state == StateDictionary.BallState.SHOOTING_BALL ||
			this.player.ball.state == StateDictionary.BallState.PASS ||
			this.player.ball.state == StateDictionary.BallState.BOUNDPASS)
		{
			if(this.player.rightHandTouchingBall || this.player.leftHandTouchingBall)
			{
				if(this.player.ball.actionPlayer == null ||
					this.player.ball.actionPlayer == this.player)
				{
					HaveBall();
					return true;
				}
			}
		}
		
		return false;
	}
	
	public override void StopState() 
	{
		// Releases the hand weights set while reaching for the ball.
		this.player.animationControl.leftHandWeight = 0f;
		this.player.animationControl.rightHandWeight = 0f;
	}
	
	void HaveBall()
	{
		BasketBall ball = this.player.ball;
		
		// A grabbed throw-in becomes OUT_OF_PLAY, which makes the dribble state walk the player to
		// the throw-in spot; any other grab gives the ball to the player's team.
		if(ball.state == StateDictionary.BallState.THROW_IN_NORTH ||
			ball.state == StateDictionary.BallState.THROW_IN_SOUTH)
		{
			ball.state = StateDictionary.BallState.OUT_OF_PLAY;
		}
		else if(this.player.teamID == StateDictionary.TeamID.NORTH_TEAM)	ball.state = StateDictionary.BallState.BELONG_TO_NORTH;
        else if(this.player.teamID == StateDictionary.TeamID.SOUTH_TEAM)	ball.state = StateDictionary.BallState.BELONG_TO_SOUTH;

		this.player.havingBallBonus = 3f;
		
		ball.Invoke_ClearActionPlayer();
		ball.rigidbody.useGravity = true;
		this.player.animationControl.Set_BallToDefaultBone();
		this.player.team.HaveBall(this.player);
	}
	
	public override void ActionState()
	{
		for(int i = 0; i < this.player.team.player.Length; i++)
		{
		}
		
		
		// On the user's team, control moves to the player who grabbed the ball.
		if(this.player.team.isUserTeam)
		{
			this.player.team.Change_UserInput(this.player);
		}
	}
}
