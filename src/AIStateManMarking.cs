/*
 * Moves an AI defender to guard the player returned by Get_DefenceTargetPlayer while the other
 * team holds the ball. Update picks a spot: a help position for weak attackers, otherwise a point
 * between the attacker and our goal. At random moments the defender instead pauses in the Marking
 * pose for a while. ActionState and StopState both zero the pause timers, so each entry can roll
 * at once, and user-controlled defenders get only the animation callbacks.
 */
using UnityEngine;

public class AIStateManMarking : AIState
{
	public PlayerInfo targetPlayer;
	public float defensiveDegree = 1.7f;
	
	public int targetSelection;
	
	private Vector3 target;
	/// <summary>
	/// Time a pause began, and its length; until that span has passed, Update holds the defender
	/// still.
	/// </summary>
	private float prevIgnoreMarkingTime;
	private float ignoreMarkingTime;
	/// <summary>
	/// Last time a pause was rolled for; rolls happen at most every 2 seconds.
	/// </summary>
	private float prevCheckIgnoreTime;

	public AIStateManMarking() 
	{		
	}	
	
    public override void InitState() 
	{
		this.stateEnum = StateDictionary.AIState.AISTATE_MANMARKING;
	}
	
	public override bool Check_CanUserInputAction(UIEventEnum_Action action) 
	{
		return true;
	}
	
	public override void Callback_PlayRunAnimation()
	{
		if(this.player.curUserInput)
		{
			this.player.animationControl.CrossFade_StateName(StateDictionary.PlayerAnimationState.Run, 0.1f, true);
		}
	}
	
	public override void Callback_PlayIdleAnimation()
	{
		if(this.player.curUserInput)
		{
			this.targetPlayer = Get_DefenceTargetPlayer();
			
			if(this.targetPlayer && Vector3.Distance(this.targetPlayer.transform.position, this.player.transform.position) < 3f)
				this.player.animationControl.CrossFade_StateName(StateDictionary.PlayerAnimationState.Marking, 0.2f, true);
			else
				this.player.animationControl.CrossFade_StateName(StateDictionary.PlayerAnimationState.Idle, 0.2f, true);			
		}
	}
	
    private void Update() 
	{
		if(this.CheckChildren())	return;
		
		if(this.player.curUserInput)	return;
		
		if(this.player)
		{								
			int teamCount = this.player.team.enemyTeam.player.Length;
			
			this.targetPlayer = Get_DefenceTargetPlayer();
			
			if(this.targetPlayer)
			{
				// Attackers below defensiveDegree (1.7) without the ball get help defence; ones
				// with the ball, or rated higher, are guarded closely.
				if(this.targetPlayer.locationDegree < this.defensiveDegree && !this.targetPlayer.havingBall)
				{
					if(this.targetPlayer.locationDegree <= 1.1f)
					{
						this.target = this.player.team.ourGoal.position;
						this.target.y = 0f;
						
						for(int i = 0; i < teamCount; i++)
						{
							PlayerInfo teamPlayer = this.player.team.enemyTeam.player[i];
							this.target += teamPlayer.transform.position;
						}
						
						this.target += this.targetPlayer.transform.position;
						// The target player is added twice and our goal once, so with five enemies
						// the divisor is 7 and the spot is pulled toward the target player and our
						// goal.
						this.target = this.target / (teamCount + 2);
					}
					else
					{
						this.target = this.targetPlayer.transform.position;
						
						// Shifts 1.4 units toward x = 0, whichever side the attacker is on.
						if(this.target.x < 0f)	this.target.x += 1.4f;
						else this.target.x -= 1.4f;
					}
					
					if(!this.player.curUserInput)
					{	
						if(Time.realtimeSinceStartup - this.prevIgnoreMarkingTime > this.ignoreMarkingTime)
						{
							float checkDiffTime = Time.realtimeSinceStartup - this.prevCheckIgnoreTime;
								
							if(checkDiffTime > 2f)
							{
								this.prevCheckIgnoreTime = Time.realtimeSinceStartup;
								
								// Random value in [0.1, 100] compared with
								// followIgnoreProbability. For example, a probability of 20 pauses
								// about one roll in five, for a time drawn between
								// followIgnoreTimeMin and followIgnoreTimeMax.
								float random = Random.Range(0.1f, 100f);
								
								if(random <= this.player.aiDifficultData.followIgnoreProbability)
								{
									this.prevIgnoreMarkingTime = Time.realtimeSinceStartup;
									this.ignoreMarkingTime = Random.Range(this.player.aiDifficultData.followIgnoreTimeMin, this.player.aiDifficultData.followIgnoreTimeMax);
	
									player.movingControl.Stop();
									
									player.animationControl.CrossFade_StateName(StateDictionary.PlayerAnimationState.Marking, 0.2f, true);
									
									return;
								}
								
								this.player.movingControl.MoveTo(this.target);
								this.player.movingControl.ClearLookTarget();
							}		
							else
							{
								this.player.movingControl.MoveTo(this.target);
								this.player.movingControl.ClearLookTarget();
							}
						}
						else
						{
							player.movingControl.Stop();
							
							player.animationControl.CrossFade_StateName(StateDictionary.PlayerAnimationState.Marking, 0.2f, true);
							
							return;
						}
					}
				}				
				else if(!this.player.curUserInput && Time.realtimeSinceStartup - this.prevIgnoreMarkingTime > this.ignoreMarkingTime)
				{
					float checkDiffTime = Time.realtimeSinceStartup - this.prevCheckIgnoreTime;
						
					if(checkDiffTime > 2f)
					{
						this.prevCheckIgnoreTime = Time.realtimeSinceStartup;
						
						float random = Random.Range(0.1f, 100f);
						
						if(random <= this.player.aiDifficultData.followIgnoreProbability)
						{
							this.prevIgnoreMarkingTime = Time.realtimeSinceStartup;
							this.ignoreMarkingTime = Random.Range(this.player.aiDifficultData.followIgnoreTimeMin, this.player.aiDifficultData.followIgnoreTimeMax);

							player.movingControl.Stop();
							
							player.animationControl.CrossFade_StateName(StateDictionary.PlayerAnimationState.Marking, 0.2f, true);
							
							return;
						}
						
						Vector3 to = (this.player.team.ourGoal.position - this.targetPlayer.transform.position);
						to.y = 0f;
						to.Normalize();

						// Stands 1.4 units from the attacker on the line toward our goal, with
						// height ignored.
						this.target = this.targetPlayer.transform.position +  to * 1.4f;
						
						player.movingControl.MoveTo(this.target);
						
						Vector3 dir = this.player.transform.position - this.targetPlayer.transform.position;
						dir.Normalize();
						
						float dot = Vector3.Dot(dir, this.targetPlayer.transform.forward);
			
						
						// Facing uses hysteresis. The defender starts looking at the attacker once
						// it stands within about 45 degrees of the attacker's facing (dot at least
						// 0.7). It stops when the dot falls to 0.4 or the defender is nearly
						// still.
						if(this.player.movingControl.lookTarget != null)
						{
							if(this.player.speed  <= 0.001f || dot <= 0.4f)	this.player.movingControl.ClearLookTarget();
						}
						else
						{
							if(dot >= 0.7f)		this.player.movingControl.LookAt(this.targetPlayer.transform);
						}						
					}
					else
					{
						Vector3 to = (this.player.team.ourGoal.position - this.targetPlayer.transform.position);
						to.y = 0f;
						to.Normalize();

						this.target = this.targetPlayer.transform.position +  to * 1.4f;
						
						player.movingControl.MoveTo(this.target);
						
						Vector3 dir = this.player.transform.position - this.targetPlayer.transform.position;
						dir.Normalize();
						
						float dot = Vector3.Dot(dir, this.targetPlayer.transform.forward);
						
			
						if(this.player.movingControl.lookTarget != null)
						{
							if(this.player.speed  <= 0.001f || dot <= 0.4f)	this.player.movingControl.ClearLookTarget();
						}
						else
						{
							if(dot >= 0.7f)		this.player.movingControl.LookAt(this.targetPlayer.transform);
						}
					}
				}
				else
				{
					player.movingControl.Stop();
					
					player.animationControl.CrossFade_StateName(StateDictionary.PlayerAnimationState.Marking, 0.2f, true);
					
					return;
				}
			}
			else	return;
			
			// Reached by paths that did not return; a slow defender within 3 units turns to face
			// the attacker in the Marking pose, and otherwise the Run animation plays.
			if(this.player.speed < 1f && Vector3.Distance(this.targetPlayer.transform.position, this.player.transform.position) < 3f)
			{
				player.transform.forward = this.targetPlayer.transform.position - this.player.transform.position;
				player.animationControl.CrossFade_StateName(StateDictionary.PlayerAnimationState.Marking, 0.2f, true);
			}
			else
			{				
				player.animationControl.CrossFade_StateName(StateDictionary.PlayerAnimationState.Run, 0.1f, true);
			}			
		}
	}
	
	public override bool CheckCondition() 
	{
		// True only while a team owns the ball and neither this player nor this player's team
		// holds it.
		if(this.player.ball.state == StateDictionary.BallState.BELONG_TO_SOUTH || this.player.ball.state == StateDictionary.BallState.BELONG_TO_NORTH)
		{
			if(!this.player.team.havingBall && !this.player.havingBall)	return true;
		}
		
		return false;
	}
	
	public override void StopState() 
	{
		this.prevIgnoreMarkingTime = 0f;
		this.ignoreMarkingTime = 0f;
		this.prevCheckIgnoreTime = 0f;
	}
	
	
	public override void ActionState() 
	{
		this.prevIgnoreMarkingTime = 0f;
		this.ignoreMarkingTime = 0f;
		this.prevCheckIgnoreTime = 0f;
		
		// A user-controlled defender has all movement cleared; an AI one only loses its look
		// target.
		if(this.player.curUserInput)
		{
			this.player.movingControl.AllClear();	
		}
		else
		{
			this.player.movingControl.ClearLookTarget();
		}
	}
}
