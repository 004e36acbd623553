/*
 * Shoot state: it attaches the ball to the animation bone, plays Shoot or Fever_Shoot and faces
 * the goal. The clip's AnimationEvent_EnableShoot releases the ball with a velocity that arcs to
 * player.goalPos. Fever comes from game logic for the local player and from enemyFeverMode for
 * others. The local value is latched at start for the release sound and ball. After the shot clip,
 * a local player in fever returns straight to Dribble; otherwise the player cross-fades to Idle
 * and stays in Shoot, which ChangeToMove requires.
 */
using UnityEngine;

public class PlayerShoot_ShotDerby : PlayerBase_ShotDerby
{
	bool isShootTimingFeverMode;

	void Awake()
	{
		stateType = PlayerState_ShotDerby.ShotDerby_Shoot;
	}

	//------------------------------------------------------------------------------
	public override void Callback_FinishAnimation(StateDictionary.PlayerAnimationState state)
	{
		if(state == StateDictionary.PlayerAnimationState.Shoot || state == StateDictionary.PlayerAnimationState.Fever_Shoot)
		{
			if(player.isMe == false)
			{
				player.ani.CrossFade_StateName(StateDictionary.PlayerAnimationState.Idle, 0.1f);
			}
			else
			{
				if(GameLogic_Shotderby.instance.isFeverMode)
				{
					player.ChangeState(PlayerState_ShotDerby.ShotDerby_Dribble, true);
				}
				else
				{
					player.ani.CrossFade_StateName(StateDictionary.PlayerAnimationState.Idle, 0.1f);
				}
			}
		}
		
	}
	
	public override void StateAction_Stop()
	{
		isShootTimingFeverMode = false;
	}

	//------------------------------------------------------------------------------
	public override void StateAction_Start()
	{
		player.ani.Set_BallToAnimationBone();
		
		StateDictionary.PlayerAnimationState stateName = StateDictionary.PlayerAnimationState.Shoot;

		// 자기 자신일 때는 local 값
		if(player.isMe && GameLogic_Shotderby.instance.isFeverMode)
		{
			stateName = StateDictionary.PlayerAnimationState.Fever_Shoot;
		}
		else if(player.isMe == false && player.enemyFeverMode)
		{
			stateName = StateDictionary.PlayerAnimationState.Fever_Shoot;
		}
		
		player.ani.Play_StateName(stateName);
		
		if(player.isMe)
		{
			GameLogic_Shotderby.instance.CameraRotate();
		}

		// 회전시키기
		transform.forward = player.RotationToGoal();
		
		isShootTimingFeverMode = GameLogic_Shotderby.instance.isFeverMode;
	}

	//------------------------------------------------------------------------------
	// 애니메이션 이벤트
	
	void AnimationEvent_EnableShoot()
	{
		// 중력 적용
		GameObject ball = player.ball.gameObject;
		// Hands the ball to physics, and unparents it so its effects no longer follow the player.
		ball.rigidbody.isKinematic = false;

		// 현재 페렌츠 연결 끊기, 남은 효과가 플레이어를 따라다니는 만을 방지
		ball.transform.parent = null;
		
		if(player.isMe)
		{
			if(isShootTimingFeverMode)
			{
				Sound_Manager.PlaySound_Effect(SoundClipType.SoundClipType_FeverShooting);
			}
			else
			{
				Sound_Manager.PlaySound_Effect(SoundClipType.SoundClipType_Shooting);
			}
			
			player.ball.ShootRelese(Get_BallVelocity(), isShootTimingFeverMode);
		}
		else
		{
			player.ball.ShootRelese(Get_BallVelocity(), player.enemyFeverMode);
			if( player.enemySpecial )
				player.ball.Set_Special();
		}
	}
	
	//------------------------------------------------------------------------------
	// 골대 방향으로 포물선 연산
	
	Vector3 Get_BallVelocity()
	{
		Vector3 startPos = player.ball.transform.position;
		Vector3 desti = player.goalPos;
		Vector3 dir = desti - startPos;
		dir.y = 0f;
		
		float destiY = desti.y;
		//-----------------------------------------------------------
		float goalDis = dir.magnitude;
		// Apex height above the goal is half the flat distance minus 0.5, kept between 0.5 and 2.
		float topAddY = Mathf.Clamp(goalDis * 0.5f - 0.5f, 0.5f, 2f);
		float topY = destiY + topAddY;
		
		float distance = dir.magnitude;
		float g = -Physics.gravity.y;
		float yTotal = topY - destiY;
		float yRemain = topY - startPos.y;
		
		// Rise speed to reach the apex; this assumes the ball starts below it. Example: distance
		// 4, g 9.81, start y 1, goal y 3 give apex 4.5, vy ≈ 8.29, tUp ≈ 0.845, tDown ≈ 0.553, and
		// a flat speed of about 4 / 1.398 ≈ 2.86.
		float vy = Mathf.Sqrt(2f * g * yRemain);
		
		float tUp = vy / g;
		float tDown = Mathf.Sqrt(2f * yTotal / g);
		
		float tTotal = tUp + tDown;
		
		Vector3 velocity = dir.normalized * (distance / tTotal);
		velocity.y = vy;
		//-----------------------------------------------------------
		return velocity;
	}
	
}
