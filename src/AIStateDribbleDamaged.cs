/*
 * Clears all movement and plays the Dribble_Damaged reaction, then hands the player to man-marking
 * once that animation finishes. CheckCondition always returns false, so the state is entered only
 * by an explicit change, and only the A button is accepted meanwhile.
 */
using UnityEngine;

public class AIStateDribbleDamaged : AIState
{	
	public AIStateDribbleDamaged() 
	{		
	}	
	
    public override void InitState() 
	{
		this.stateEnum = StateDictionary.AIState.AISTATE_DRIBBLEDAMAGED;
	}
			
	public override bool Check_CanUserInputAction(UIEventEnum_Action action) 
	{	
		if(action == UIEventEnum_Action.UIGameEvent_Abutton)    return true;
		
		return false;
	}
	
	public override void Callback_FinishAnimation(StateDictionary.PlayerAnimationState state)
	{		
		if(state == StateDictionary.PlayerAnimationState.Dribble_Damaged)
		{
			this.aiSystem.ChangeAIState_ToWanted(StateDictionary.AIState.AISTATE_MANMARKING, false);
		}
	}
		
	public override bool CheckCondition() 
	{
		return false;
	}
	
	public override void StopState() 
	{
		
	}
	
	public override void ActionState() 
	{
		this.player.movingControl.AllClear();
		this.player.animationControl.CrossFade_StateName(StateDictionary.PlayerAnimationState.Dribble_Damaged, 0.1f, false);
	}
}
