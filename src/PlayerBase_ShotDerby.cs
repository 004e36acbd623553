/*
 * Base class for player states. Each state is a component on the player object, created disabled
 * by AddStateScript. ChangeState stops and disables the outgoing state, then enables and starts
 * the incoming one, so only the active state's Update runs. The base hooks do nothing.
 */
using UnityEngine;

public class PlayerBase_ShotDerby : MonoBehaviour
{
	public Player_ShotDerby player;
	public PlayerState_ShotDerby stateType;

	//------------------------------------------------------------------------------
	// 애니메이션 종료 체크
	public virtual void Callback_FinishAnimation(StateDictionary.PlayerAnimationState state)
	{
		switch(state)
		{
		case StateDictionary.PlayerAnimationState.PlayerAnimationState_None: break;
		}
	}
	
	//------------------------------------------------------------------------------
	// 상태 관리
	public virtual void StateAction_Start()
	{}

	public virtual void StateAction_Stop()
	{}
	
	//------------------------------------------------------------------------------
	public static void ChangeState(ref PlayerBase_ShotDerby curState, PlayerBase_ShotDerby newState)
	{
		if(curState != null)
		{
			// 이전 상태
			curState.StateAction_Stop();
			curState.enabled = false; // 스크립트 클래스 잠금
		}
		
		// A null newState leaves curState pointing at the state that was just stopped and
		// disabled.
		if(newState != null)
		{
			// 새로운 상태
			newState.enabled = true; // 스크립트 클래스 실행
			newState.StateAction_Start();
			curState = newState;
		}
	}
	
	//------------------------------------------------------------------------------
	// 미리 생성해둔 스크립트 붙이기
	public static T AddStateScript<T>(Player_ShotDerby player) where T : PlayerBase_ShotDerby
	{
		T newState = player.gameObject.AddComponent<T>();
		newState.player = player;
		newState.enabled = false;
		return newState;
	}
}
