/*
 * Switches one player between states stored by enum. The steal and air-grab states call
 * ChangeAIState_AfterAction once their action ends.
 */
using UnityEngine;
using System.Collections.Generic;

// 선수 한 명의 AI 상태 관리 (상태들은 자식에서 찾아 등록된다)
public class AISystem : MonoBehaviour
{
	public PlayerInfo player;
	public AIState currentState;
	public StateDictionary.AIState prevStateEnum;
	public Dictionary<StateDictionary.AIState, AIState> aistateDic = new Dictionary<StateDictionary.AIState, AIState>();

	void Awake()
	{
		if(player == null) {
			player = GetComponent<PlayerInfo>();
		}
	}

	// 원하는 상태로 바로 전환
	public void ChangeAIState_ToWanted(StateDictionary.AIState state, bool isUserInput)
	{
		AIState next;
		// An unknown or null entry is only logged, and the current state keeps running.
		if(!aistateDic.TryGetValue(state, out next) || next == null) {
			Debug.LogWarning("AISystem : no state " + state + " @ " + name);
			return;
		}
		next.isUserInputChange = isUserInput;
		// With no state yet there is nothing to leave, so the new state is enabled and started
		// directly.
		if(currentState == null) {
			currentState = next;
			next.enabled = true;
			next.ActionState();
			return;
		}
		currentState.ChangeTo(next);
	}

	// 동작이 끝난 뒤 상황에 맞는 상태로
	public void ChangeAIState_AfterAction()
	{
		// Checked in priority order: holding the ball, a loose ball, then offense, else defense.
		if(player.havingBall) {
			ChangeAIState_ToWanted(StateDictionary.AIState.AISTATE_DRIBBLE, false);
		} else if(player.ball.state == StateDictionary.BallState.FREE) {
			ChangeAIState_ToWanted(StateDictionary.AIState.AISTATE_CHASETHEBALL, false);
		} else if(player.team.actionState == StateDictionary.TeamActionState.OFFENSE) {
			ChangeAIState_ToWanted(StateDictionary.AIState.AISTATE_ROAMING, false);
		} else {
			ChangeAIState_ToWanted(StateDictionary.AIState.AISTATE_MANMARKING, false);
		}
	}

	public void ChangeTo_UserInput()
	{
		player.curUserInput = true;
	}

	public void ChangeTo_AI()
	{
		player.curUserInput = false;
		if(currentState != null) {
			// Control returning to the AI is marked on the running state through
			// isUserInputChange.
			currentState.isUserInputChange = true;
		}
	}
}
