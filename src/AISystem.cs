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
		if(!aistateDic.TryGetValue(state, out next) || next == null) {
			Debug.LogWarning("AISystem : no state " + state + " @ " + name);
			return;
		}
		next.isUserInputChange = isUserInput;
		if(currentState == null) {
			currentState = next;
			next.enabled = true;
			next.ActionState();
			return;
		}
		currentState.ChangeTo(next);
	}

	public void ChangeTo_UserInput()
	{
		player.curUserInput = true;
	}

	public void ChangeTo_AI()
	{
		player.curUserInput = false;
		if(currentState != null) {
			currentState.isUserInputChange = true;
		}
	}
}
