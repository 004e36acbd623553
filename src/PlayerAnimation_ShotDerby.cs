/*
 * Plays a player's animations by enum state, remembers the state it last asked for, and parents
 * the ball either to an animation bone or to the right hand. Animator hashes for "Base.<enum
 * name>" are built once into a static dictionary that all instances share. Play_StateName and
 * CrossFade_StateName set curState before they play. Every FixedUpdate checks whether layer 0 has
 * passed 95% of its current state and, if so, reports curState to the player's active state
 * through Callback_FinishAnimation.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlayerAnimation_ShotDerby : MonoBehaviour
{
	public Animator animator;
	public Transform ballAnimationBone;
	public Transform rightHand;
	
	public Player_ShotDerby player;

	public StateDictionary.PlayerAnimationState curState; // 현재 애니메이션

	/// <summary>
	/// Shared by every instance and filled only on the first Awake. PlayerAnimationState_None is
	/// never added, so looking it up in GetStateHash throws KeyNotFoundException.
	/// </summary>
	static Dictionary<StateDictionary.PlayerAnimationState, int> stateHashDic = null;
	
	//------------------------------------------------------------------------------
	void Awake()
	{
		InitStateHash();
	}

	public void Set_BallToAnimationBone(GameObject ball = null)
	{
		if(ball == null)
		{
			ball = player.ball.gameObject;
		}

		// Velocity is only written while the body is still simulated. It is then made kinematic so
		// physics does not pull the ball away from the bone it is parented to.
		if(ball.rigidbody.isKinematic == false) ball.rigidbody.velocity = Vector3.zero;
		ball.rigidbody.isKinematic = true;
		ball.transform.parent = ballAnimationBone;
		ball.transform.localPosition = Vector3.zero;
		ball.transform.localEulerAngles = Vector3.zero;
	}

	public void Set_BallToDefaultBone(GameObject ball = null)
	{
		if(ball == null)
		{
			ball = player.ball.gameObject;
		}
		
		if(ball.rigidbody.isKinematic == false) ball.rigidbody.velocity = Vector3.zero;
		ball.rigidbody.isKinematic = true;
		ball.transform.parent = rightHand;
		// Fixed offset inside the hand. Unlike Set_BallToAnimationBone, the local rotation is left
		// as it is.
		ball.transform.localPosition = new Vector3(-0.04152321f, 0.1442939f, 0.001636573f);
	}
	
	//------------------------------------------------------------------------------
	// 애니메이션 이벤트
	
	void AnimationEvent_EnableShoot()
	{}
	
	
	void AnimationEvent_EnablePass()
	{}
	
	void AnimationEvent_PlayDribbleSound()
	{
		Sound_Manager.PlaySound_Effect(SoundClipType.SoundClipType_Dribble);
	}
	
	//------------------------------------------------------------------------------
	// 데이터 관리
	
	int GetStateHash(StateDictionary.PlayerAnimationState state)
	{
		return stateHashDic[state];
	}
	
	void InitStateHash()
	{
		if(stateHashDic == null)
		{
			stateHashDic = new Dictionary<StateDictionary.PlayerAnimationState,int>();
			
			foreach (StateDictionary.PlayerAnimationState tempState in Enum.GetValues(typeof(StateDictionary.PlayerAnimationState)))
			{
				if(tempState == StateDictionary.PlayerAnimationState.PlayerAnimationState_None)
					continue;
				
				// The Animator state must carry exactly the enum member's name on the layer called
				// "Base". For example, Dribble_Idle hashes "Base.Dribble_Idle".
				int hash = Animator.StringToHash("Base." + tempState.ToString());
				
				stateHashDic.Add(tempState, hash);
			}
		}
	}
	
	//------------------------------------------------------------------------------
	public StateDictionary.PlayerAnimationState GetCurState()
	{
		return curState;
	}
	
	//------------------------------------------------------------------------------
	// 현재 애니메이션 상태 체크
	public bool IsCurState(StateDictionary.PlayerAnimationState state)
	{
		return (curState == state);
	}
	
	//------------------------------------------------------------------------------
	// stateHash값으로 해당 애니메이션 재생
	public void Play_StateName(StateDictionary.PlayerAnimationState state, bool isDoublecheck = false)
	{
		// 확인한 후에,
		if(isDoublecheck && IsCurState(state) == true)
			return;
		
		
		// 현재 애니메이션 설정
		curState = state;
		
		// Hash값 구하기
		int stateHash = GetStateHash(state);
		
		// Layer0, Hash값으로 재생
		animator.Play(stateHash);
	}
	
	//------------------------------------------------------------------------------
	// stateHash값으로 해당 애니메이션 재생
	public void CrossFade_StateName(StateDictionary.PlayerAnimationState state, float transitionDuration, bool isDoublecheck = false)
	{
		// 확인한 후에,
		if(isDoublecheck && IsCurState(state) == true)
			return;

		// 현재 애니메이션 설정
		curState = state;
		
		// Hash값 구하기
		int stateHash = GetStateHash(state);
		
		// Layer0, Hash값으로 재생
		animator.CrossFade(stateHash, transitionDuration, 0, 0f);
	}
	
	//------------------------------------------------------------------------------
	void FixedUpdate()
	{
		// 애니메이션 종료 체크
		Check_FinishAnimation(0, curState);
	}
	
	//------------------------------------------------------------------------------
	// 애니메이션 종료 체크
	// 원하는 시점에 상태를 바꿔줄 수 있다.
	void Check_FinishAnimation(int layerIndex, StateDictionary.PlayerAnimationState state)
	{
		// 현재 진행중인 애니메이션 배열
		AnimationInfo[] tempAniInfos = animator.GetCurrentAnimationClipState(layerIndex);
		
		// 현재 애니메이션 상태 정보
		AnimatorStateInfo currentStateInfo = animator.GetCurrentAnimatorStateInfo(layerIndex);
		
		// 체크한 애니메이션
		foreach(AnimationInfo tempInfo in tempAniInfos)
		{
			// 가중치가 낮으면 체크하지 않는다
			if(tempInfo.weight < 1f)
				continue;
			
			// 해당 애니메이션이 95퍼센트 이상 진행되었을 때
			// 다음 상태로 전환시킨다
			if(currentStateInfo.normalizedTime >= 0.95f && player.currentState != null)
			{
				// 해당 애니메이션이 끝났을 때 시점
				player.currentState.Callback_FinishAnimation(state);
				break;
			}
			
		}
	}
	
}
