/*
 * Drives a player model's Animator and hand IK, and reports animation progress back to the
 * player's AI. Awake finds the owning PlayerInfo, registers this component on it and builds a
 * shared table of state hashes. Play_StateName and CrossFade_StateName record curState and start
 * the matching base-layer state. Each physics step, Check_FinishAnimation reports nearly finished
 * states to the AI, and LateUpdate positions the model for jumps and resets layer 1. Animation
 * events set the enable flags to true, and the IK code eases both hands toward a free ball.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Animator))]
public class PlayerAnimationControl : MonoBehaviour {
	private PlayerInfo player;

	private Animator animator;

	public bool isJumping = false;
	public bool enableShoot = false;
	public bool enablePass = false;

	/// <summary>
	/// Rates in weight per second: a hand's IK weight rises at ikSpeed and falls at ikReleaseSpeed,
	/// so a hand reaches toward the ball a hundred times faster than it lets go.
	/// </summary>
	public const float ikSpeed = 10f;
	public const float ikReleaseSpeed = 0.1f;

	/// <summary>
	/// Scales the animator's JumpHeight value when isJumping and blockJump let LateUpdate drive the
	/// model's local height.
	/// </summary>
	public float enableJumpHeight = 2f;

	/// <summary>
	/// Target hand IK weights. OnAnimatorIK moves leftWeight and rightWeight toward them, and
	/// AnimationEvent_JumpEnd zeroes both.
	/// </summary>
	public float rightHandWeight;
	public float leftHandWeight;

	public Transform ballAnimationBone;

	public RootMotion.FinalIK.BipedIK bipedIK;
	public CharacterModelColor modelColor;
	private float rightWeight = 0f;
	private float leftWeight = 0f;

	public bool blockJump;
	public bool isAttchedRing = false;

	/// <summary>
	/// Ball offset from this model, kept from the last step in which the ball was not kinematic.
	/// </summary>
	private Vector3 deltaBall;

	public bool enableSteal = false;
	public bool enableRebound = false;
	
	
	// 상태 관련 객체
	public StateDictionary.PlayerAnimationState curState = StateDictionary.PlayerAnimationState.None;
	public StateDictionary.PlayerAnimationState curState_Layer1 = StateDictionary.PlayerAnimationState.None;
	/// <summary>
	/// Shared by all instances and filled once. It maps each state except None to its Base-layer
	/// hash.
	/// </summary>
	private static Dictionary<StateDictionary.PlayerAnimationState, int> stateHashDic = null;

	void Awake()
	{
		Set_PlayerInfo();

		enableShoot = false;
	    isJumping = false;
		animator = GetComponent<Animator>();
		bipedIK = GetComponent<RootMotion.FinalIK.BipedIK>();
		leftHandWeight = 0f;
		rightHandWeight = 0f;
		InitStateHash();
	}

	void Start()
	{
		// Repeats the lookup so a PlayerInfo missed during Awake gets a second search before the
		// error is logged.
		Set_PlayerInfo();
		if(player == null) {
			Debug.LogError("PlayerAnimationControl : PlayerInfo is null.");
		}
	}

	/// <summary>
	/// Walks from this transform up through its parents, testing this object first, until a
	/// PlayerInfo turns up or the root has been checked. A found player always gets this component
	/// as its animationControl, even when the lookup had already been done.
	/// </summary>
	void Set_PlayerInfo()
	{
		if(player == null) {
			Transform transform = this.transform;
			while(player == null) {
				player = transform.GetComponent<PlayerInfo>();
				if(transform.parent != null) {
					transform = transform.parent;
				} else {
					break;
				}
			}
		}
		if(player != null) { player.animationControl = this; }
	}

	void LateUpdate()
	{
		// While jumping with blockJump set, the animator's JumpHeight float sets local Y. A value
		// of 0.05 gives 0.05 × 10 × 2 = 1.0 with the default enableJumpHeight. Otherwise the model
		// is snapped back to its parent's origin unless it is attached to the ring.
		if(isJumping && blockJump) {
			float height = animator.GetFloat("JumpHeight") * 10f;
			Vector3 tempPos = this.transform.localPosition;
			tempPos.y = height * enableJumpHeight;
			this.transform.localPosition = tempPos;
		} else if(!isAttchedRing) {
			this.transform.localPosition = Vector3.zero;
		}

		// Layer 1 is forced back to None every frame, except while the AI is in its receive state.
		if(player.aiSystem.currentState.stateEnum != StateDictionary.AIState.AISTATE_RECEIVE) {
			Play_Layer1None();
		}
	}


	void OnAnimatorIK(int layerIndex)
	{
		if(!player.ball.rigidbody.isKinematic) {
			deltaBall = player.ball.transform.position - this.transform.position;
		}

		// Ball offset expressed along the player's forward, right and up axes.
		float forwardDist = Vector3.Dot(player.transform.forward, deltaBall);
		float rightDist = Vector3.Dot(player.transform.right, deltaBall);
		float upDist = Vector3.Dot(player.transform.up, deltaBall);

		// A weight falls slowly when it is above its target or when the ball is behind the player,
		// and climbs fast otherwise. With a target of 1 and a deltaTime of 0.02, the weight goes
		// 0.2, 0.4, 0.6, which the clamp below cuts to 0.5.
		if(leftHandWeight < leftWeight || forwardDist < 0f) { leftWeight -= Time.deltaTime * ikReleaseSpeed; } 
		else if(leftHandWeight > leftWeight) { leftWeight += Time.deltaTime * ikSpeed; }

		if(rightHandWeight < rightWeight || forwardDist < 0f) { rightWeight -= Time.deltaTime * ikReleaseSpeed; } 
		else if(rightHandWeight > rightWeight) { rightWeight += Time.deltaTime * ikSpeed; }

		// Reaching is capped at half weight while the ball is free, and switched off entirely once
		// the ball is kinematic.
		if(!player.ball.rigidbody.isKinematic) {
			leftWeight = Mathf.Clamp(leftWeight, 0f, 0.5f);
			rightWeight = Mathf.Clamp(rightWeight, 0f, 0.5f);
		}
		else {
			leftWeight = 0f;
			rightWeight = 0f;
		}

		bipedIK.solvers.rightHand.IKPositionWeight = rightWeight;
		bipedIK.solvers.leftHand.IKPositionWeight = leftWeight;

		// Hands never aim behind the player. The left hand may go any distance to the left but at
		// most 0.1 to the right.
		if(forwardDist < 0f) { forwardDist = 0f; }
		if(rightDist > 0.1f) { rightDist = 0.1f; }

		Vector3 leftHandIKPos = player.transform.position +
			player.transform.forward * forwardDist + player.transform.right * rightDist + player.transform.up * upDist;
		bipedIK.solvers.leftHand.IKPosition = leftHandIKPos;

		// The right hand also stops at 0.1 to the left. A ball 0.3 to the left puts the left hand
		// at -0.3 and the right hand at -0.1.
		if(rightDist < -0.1f) { rightDist = -0.1f; }

		Vector3 rightHandIKPos = player.transform.position +
			player.transform.forward * forwardDist + player.transform.right * rightDist + player.transform.up * upDist;
		bipedIK.solvers.rightHand.IKPosition = rightHandIKPos;
	}

	public void Set_BallToAnimationBone()
	{
		BasketBall ball = player.ball;

		// Velocity is cleared only while the body is still simulated. The body is then made
		// kinematic and pinned to the animation bone's origin.
		if(!ball.rigidbody.isKinematic) {
			ball.rigidbody.velocity = Vector3.zero;
		}
		ball.rigidbody.isKinematic = true;
		ball.transform.parent = ballAnimationBone;
		ball.transform.localPosition = Vector3.zero;
	}

	public void Set_BallToDefaultBone()
	{
		BasketBall ball = player.ball;
		if(!ball.rigidbody.isKinematic) {
			ball.rigidbody.velocity = Vector3.zero;
		}
		ball.rigidbody.isKinematic = true;
		// Parks the held ball in the player's right hand at a fixed local offset, instead of on
		// the animation bone.
		ball.transform.parent = player.rightHand.transform;
		ball.transform.localPosition = new Vector3(-0.04152321f, 0.1442939f, 0.001636573f);
	}

	public void PlaySteal()
	{
		// Cleared before the steal clip starts, so the clip's own event must set it again.
		enableSteal = false;
		Play_StateName(StateDictionary.PlayerAnimationState.Steal);
	}

	#region AnimationEvent

	void AnimationEvent_EnableSteal() { enableSteal = true; }

	void AnimationEvent_EnableShoot()
	{
		enableShoot = true;	
	}

	void AnimationEvent_EnablePass()
	{
		enablePass = true;
	}

	void AnimationEvent_JumpStart()
	{
		isJumping = true;
		// Navigation stays off until AnimationEvent_JumpEnd turns it back on.
		player.movingControl.TurnOffNav();
		Sound_Manager.PlaySound_Effect(SoundClipType.SoundClipType_Jump);
	}

	public void AnimationEvent_JumpEnd()
	{
		isJumping = false;
		player.movingControl.TurnOnNav();
		// Zero targets make OnAnimatorIK fade both hands out at the release rate.
		leftHandWeight = 0f;
		rightHandWeight = 0f;
	}

	void AnimationEvent_PlayDoubleClutchSound()
	{
		Sound_Manager.PlaySound_Effect(SoundClipType.SoundClipType_DoubleClutch);
	}

	void AnimationEvent_PlayDribbleSound()
	{
		Sound_Manager.PlaySound_Effect(SoundClipType.SoundClipType_Dribble);
	}

	void AnimationEvent_EnableRebound() { enableRebound = true; }

	void AnimationEvent_PlayStepSound()
	{
	}


	#endregion


	#region PlayAnimation_Layer1

	public void Play_Receive()
	{
		// Layer 1 is played by state name, while base-layer states go through the hash table.
		animator.Play ("Receive", 1);
		curState_Layer1 = StateDictionary.PlayerAnimationState.Receive;
	}

	public void Play_Layer1None()
	{
		animator.Play ("None", 1);
		curState_Layer1 = StateDictionary.PlayerAnimationState.None;		
	}

	#endregion


	/// <summary>
	/// Puts the model back under the player with a zero local pose and clears isAttchedRing, so
	/// LateUpdate resumes snapping the model to the origin.
	/// </summary>
	public void Detach_Ring()
	{
		// Hierachy정리
		this.transform.parent = player.transform;
		this.transform.localPosition = Vector3.zero;
		this.transform.localEulerAngles = Vector3.zero;

		isAttchedRing = false;
	}


	#region 스테이트관리

	int GetStateHash(StateDictionary.PlayerAnimationState state)
	{
		// None has no entry, so asking for it throws KeyNotFoundException.
		return stateHashDic[state];
	}

	void InitStateHash()
	{
		if(stateHashDic == null)
		{
			stateHashDic = new Dictionary<StateDictionary.PlayerAnimationState, int>();
			
			foreach(StateDictionary.PlayerAnimationState val in System.Enum.GetValues(typeof(StateDictionary.PlayerAnimationState)))
			{
				// None is skipped because it names no animator state. Every other value maps to
				// the hash of "Base." plus its name, such as Base.Steal for Steal.
				if(val == StateDictionary.PlayerAnimationState.None)
				{
					continue;
				}

				/* 앞에 베이스 붙여주기 */
				int hashVal = Animator.StringToHash("Base." + val.ToString());
				stateHashDic.Add(val, hashVal);
			}
		}
	}

	// 현재 상태 리턴
	public StateDictionary.PlayerAnimationState GetCurState()
	{
		return curState;
	}

	// 현재 스테이트 체크	
	public bool IsCurState(StateDictionary.PlayerAnimationState state)
	{
		return curState == state;
	}

	// 동일한 스테이트인지 확인한다
	public void Play_StateName(StateDictionary.PlayerAnimationState state, bool isDoublecheck = false)
	{
		// With isDoublecheck set, a request for the state already recorded is ignored, so the clip
		// is not restarted.
		if(isDoublecheck && IsCurState(state)) {
			return;
		}

		curState = state;
		animator.Play(GetStateHash(state));
	}

	// 동일한 스테이트인지 확인한다
	public void CrossFade_StateName(StateDictionary.PlayerAnimationState state, float transitionDuration,
									                              bool isDoublecheck = false)
	{
		if(isDoublecheck && IsCurState(state)) {
			return;
		}

		curState = state;
		// Cross-fades on layer 0 from the start of the target state. curState changes at once,
		// before the fade finishes.
		animator.CrossFade(GetStateHash(state), transitionDuration, 0, 0f);
	}


	void FixedUpdate()
	{
		// Layer 1 is checked only while it holds a state other than None.
		Check_FinishAnimation(0, curState);
			
		if(curState_Layer1 != StateDictionary.PlayerAnimationState.None) {
			Check_FinishAnimation(1, curState_Layer1);
		
		}
		// Runs the IK update on every physics step, in addition to any call from the Animator's IK
		// pass.
		OnAnimatorIK(0);
	}

	private void Check_FinishAnimation(int layerIndex, StateDictionary.PlayerAnimationState state)
	{
		// The clip list is used only to require a clip at full weight, so a state that is still
		// blending in or out is not reported.
		AnimationInfo[] info = animator.GetCurrentAnimationClipState(layerIndex);
		AnimatorStateInfo ainfo  = animator.GetCurrentAnimatorStateInfo(layerIndex);

		foreach(AnimationInfo i in info)
		{
			// 가중치가 전체 보다 낮은 경우 끝나지 않는걸 방지
			if(i.weight < 1.0f)
			{
				continue;
			}

			// Once the layer's normalized time reaches 0.95, the tracked state is reported, not
			// the state read from the animator. The report repeats on each physics step for as
			// long as the condition holds.
			if(ainfo.normalizedTime >= 0.95f && player.aiSystem.currentState != null) {
				player.aiSystem.currentState.Callback_FinishAnimation(state);
				break;
			}
		}
	}

	#endregion

}
