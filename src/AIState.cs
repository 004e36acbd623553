/*
 * Base component for per-player AI states arranged as a tree. On Awake each state finds its
 * AISystem, sets its stateEnum and registers in aistateDic. On Start it disables itself unless it
 * is the current state, so only the active state's update callbacks run. The active state polls
 * CheckChildren, which hands control to a child through ChangeTo.
 */
using UnityEngine;
using StateDictionary;

public abstract class AIState : MonoBehaviour
{
	public AIState[]	children;
	public PlayerInfo	player;

	protected AISystem	aiSystem;
	public StateDictionary.AIState	stateEnum;

	public bool	isUserInputChange = false;	// 유저조종->AI조종으로 변할 때 AI의 수비동작을 위한 구분.

	public abstract	bool CheckCondition();
	public abstract void StopState();
	public abstract void ActionState();
	public abstract void InitState();

	public abstract bool Check_CanUserInputAction(UIEventEnum_Action action);

	public virtual void Callback_FinishAnimation(PlayerAnimationState state){}
	public virtual void Callback_PlayRunAnimation(){}
	public virtual void Callback_PlayIdleAnimation(){}

	void Awake()
	{
		if (aiSystem == null) {
			Transform t = transform;

			// Walks up from this object until one carries AISystem, and stops at the root.
			while (aiSystem == null) {
				aiSystem = t.GetComponent<AISystem>();
				
				if (t.parent != null) {
					t = t.parent;
				} else {
					break;
				}
			}
		}

		// InitState must run first because stateEnum is the key used for registration.
		InitState();
		aiSystem.aistateDic.Add (stateEnum, this);
	}
	
	void Start() {
		player = aiSystem.player;

		if(aiSystem.currentState != this) {
			enabled = false;
		}
	}

	public bool CheckChildren()
	{
		if(aiSystem && aiSystem.player.inPlay.playState == PlayState.PLAY)
		{
			if(children  != null) {
				// Array order is priority: the first child whose condition holds wins, and later
				// children are not checked.
				for (int i = 0, chilCount = children.Length; i < chilCount; i++) {
					if(children[i] != null && children[i].CheckCondition()) {
						ChangeTo(children[i]);
						return true;
					}
				}
			}
		}
		
		return false;
	}
	
	#region 상태 전환
	public void ChangeTo(AIState state)
	{
		if (state) {
			// currentState already points at the new state when the old state's StopState runs,
			// and the new state's ActionState runs last.
			aiSystem.prevStateEnum = aiSystem.currentState.stateEnum;
			enabled = false;
			state.enabled = true;
			aiSystem.currentState = state;
	
			StopState();
			state.ActionState();
		}
	}
	#endregion
	
	
	
	#region 타깃 선정
	public PlayerInfo Get_DefenceTargetPlayer()
	{
		PlayerInfo returnInfo = null;
		
		int		enemyMemberCount	= player.team.enemyTeam.player.Length;
		
		// 포지션이 같은 선수가 우선.
		returnInfo = null;
		// Prefers the first enemy with the same playerPosition and falls back to nearestEnemy.
		for (int memberIndex = 0; memberIndex < enemyMemberCount; memberIndex++) {
			PlayerInfo enemyInfo = player.team.enemyTeam.player[memberIndex];
			
			if (enemyInfo.playerPosition == player.playerPosition) {
				returnInfo = enemyInfo;
				break;
			}
		}
		
		// 차선으로 가까이 있는 선수.
		if (returnInfo == null) {
			returnInfo = player.nearestEnemy;
		}
		
		return returnInfo;
	}
	#endregion
}
