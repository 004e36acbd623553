/*
 * Move state: it turns the player toward shootPosArray[movePosIndex], then runs there in a
 * straight line at 7 units per second. For the local player the camera is detached, and after 30%
 * of the run it glides behind the destination while facing the goal. The switch to Dribble waits
 * for both the glide and the arrival. Remote players switch on arrival. StateAction_Stop snaps to
 * the destination and commits curPosIndex even if the run was cut short.
 */
using UnityEngine;
using System.Collections;

public class PlayerMove_ShotDerby : PlayerBase_ShotDerby
{
	Vector3 startPos			= Vector3.zero;
	Vector3 destiPos			= Vector3.zero;
	Vector3 moveDir				= Vector3.zero;

	float destiDis;
	float curDis;
	float moveSpeed				= 7f;

	bool isMove;
	bool isCo;

	void Awake()
	{
		stateType = PlayerState_ShotDerby.ShotDerby_Move;
	}
	
	public override void StateAction_Start()
	{
		startPos = transform.position;
		destiPos = GameLogic_Shotderby.instance.shootPosArray[player.movePosIndex];
		moveDir = destiPos - startPos;
		destiDis = moveDir.magnitude;
		curDis = 0f;
		isMove = false;
		isCo = false;
		moveDir.Normalize();
		
		StartCoroutine(Co_RotateMoveDir());
	}
	
	public override void StateAction_Stop()
	{
		transform.position = destiPos;
		player.curPosIndex = player.movePosIndex;
		
		startPos = Vector3.zero;
		destiPos = Vector3.zero;
		moveDir = Vector3.zero;
		destiDis = 0f;
		curDis = 0f;
		
		isMove = false;
		isCo = false;
		
		StopAllCoroutines();
	}

	IEnumerator Co_RotateMoveDir()
	{
		// 메인 플레이어
		if(player.isMe)
		{
			GameLogic_Shotderby.instance.StopCamTween();
			InPlayManager.Instnace.gameViewCamera.transform.parent = null;
		}
		
		// Rate 100 over time 1 completes the turn within a frame or two.
		yield return StartCoroutine(player.Co_Rotate(transform.rotation, Quaternion.LookRotation(moveDir), 1f, 100f));
		isMove = true;

		player.ani.Play_StateName(StateDictionary.PlayerAnimationState.Run);
	}
	
	void Update()
	{
		if(isMove == false)
			return;

		curDis += moveSpeed * Time.deltaTime;

		// isCo makes the camera glide start only once per move.
		if(player.isMe && !isCo && curDis > destiDis * 0.3f)
		{
			isCo = true;
			StartCoroutine(Co_RotateGoalDir2(1.3f));
		}
		
		// Overshoot in the last frame is clamped by snapping exactly to the destination.
		if(curDis >= destiDis)
		{
			curDis = destiDis;

			FinishMove();
		}
		else
		{
			transform.position = startPos + moveDir * curDis;
		}
	}

	void AnimationEvent_PlayStepSound()
	{}

	void FinishMove()
	{
		transform.position = destiPos;
		player.curPosIndex = player.movePosIndex;
		
		isMove = false;
		
		if(player.isMe)
		{
			// The local player only idles here. Co_RotateGoalDir2 makes the switch to Dribble once
			// its glide has ended and isMove is false.
			player.ani.Play_StateName(StateDictionary.PlayerAnimationState.Idle);
		}
		else
		{
			player.ChangeState(PlayerState_ShotDerby.ShotDerby_Dribble);
		}

		transform.forward = player.RotationToGoal();
	}
	
	// 골대로 회전하기
	IEnumerator Co_RotateGoalDir()
	{
		// idle 상태로 전환
		player.ani.Play_StateName(StateDictionary.PlayerAnimationState.Idle);
		
		// 골대 방향으로 회전
		yield return StartCoroutine(player.Co_Rotate(transform.rotation, Quaternion.LookRotation(player.RotationToGoal()), 1f, 100f));
		
		player.ChangeState(PlayerState_ShotDerby.ShotDerby_Dribble);
	}

	// 골대로 회전하기
	// 이동하면서 골대로 보기
	IEnumerator Co_RotateGoalDir2(float speed)
	{
		Transform camTrans = InPlayManager.Instnace.gameViewCamera.transform;

		// 도착하는 플레이어의 골대 방향
		Vector3 endGoalDir = GameLogic_Shotderby.instance.goal.transform.position - destiPos;
		endGoalDir.y = 0f;
		endGoalDir.Normalize();

		// 도착했을 때 카메라의 방향
		Quaternion endRotation = Quaternion.Euler(Quaternion.LookRotation(endGoalDir).eulerAngles + new Vector3(1637.883f - 1647.267f, 0f, 0f));

		// 도착했을 때 카메라의 위치
		Vector3 moveStartPos = camTrans.position;
		// Offset rotated into the end view puts the camera behind the destination, kept at its
		// current height.
		Vector3 moveEndPos = destiPos + endRotation * new Vector3(0f, 1.050402f, -5.632968f);
		moveEndPos.y = camTrans.position.y;

		float moveRate = 0f;

		while(true)
		{
			// At speed 1.3 the glide lasts about 0.77 s; the camera re-aims at the goal on every
			// step.
			moveRate = Mathf.Clamp(moveRate + RealTime.deltaTime * speed, 0f, 1f);

			camTrans.position = Vector3.Lerp(moveStartPos, moveEndPos, moveRate);

			Vector3 toGoal = GameLogic_Shotderby.instance.goal.transform.position;
			toGoal = toGoal - camTrans.position;
			toGoal.y = 0f;
			camTrans.rotation = Quaternion.Euler(Quaternion.LookRotation(toGoal).eulerAngles + new Vector3(1637.883f - 1647.267f, 0f, 0f)) ;

			if(moveRate >= 1f)
			{
				moveRate = 0f;
				break;
			}
			
			yield return null;
		}


		// Waits until FinishMove clears isMove.
		while(isMove == true)
		{
			yield return null;
		}
		
		player.ChangeState(PlayerState_ShotDerby.ShotDerby_Dribble);
	}
	
}
