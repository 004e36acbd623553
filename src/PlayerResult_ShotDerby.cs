/*
 * Result state: on entry it idles the player and hides the current ball, if there is one.
 */
using UnityEngine;

public class PlayerResult_ShotDerby : PlayerBase_ShotDerby
{
	void Awake()
	{
		stateType = PlayerState_ShotDerby.ShotDerby_Result;
	}
	
	public override void StateAction_Start()
	{
		player.ani.Play_StateName(StateDictionary.PlayerAnimationState.Idle);
		
		if(player.ball != null)
		{
			player.ball.gameObject.SetActive(false);
		}
	}
}
