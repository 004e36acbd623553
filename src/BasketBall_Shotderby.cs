/*
 * Tracks one thrown shot-derby ball. ShootRelese launches it, and collisions record ring and
 * backboard touches. The first of three things decides the result through Finish_Shoot: a downward
 * pass through the hoop trigger, a floor hit, or a 4 second timeout. Only the local player's balls
 * report to GameLogic_Shotderby, which counts them as in flight from release to result.
 */
using UnityEngine;

public class BasketBall_Shotderby : MonoBehaviour
{
	//------------------------------------------------------------------------------
	// 슛더비 공 : 플레이어가 던지고, 골대(트리거) / 링(Goal 태그) / 백보드(BackBoard 태그) / 바닥(Floor 태그)에 닿아 결과가 난다

	public Player_ShotDerby player;

	public bool isSpecial;				// 5번째 공
	public bool isFever;				// 피버 중에 던진 공
	public int shootAreaIndex;			// 던진 지점의 거리 구역

	bool isShoot;
	bool isTouchRing;
	bool isTouchBackBoard;
	float shootTime;

	// 링에 걸려 멈춘 공 등은 이 시간이 지나면 실패
	const float limitShootTime			= 4f;

	//------------------------------------------------------------------------------
	// 슛 : 플레이어의 애니메이션 이벤트에서
	public void ShootRelese(Vector3 velocity, bool isFever)
	{
		this.isFever = isFever;
		shootAreaIndex = player.ShootAreaIndex();

		isShoot = true;
		isTouchRing = false;
		isTouchBackBoard = false;
		shootTime = 0f;

		// Detaching from the hand matters: Is_ShootFinished waits until the hand bone has no
		// children.
		transform.parent = null;
		rigidbody.isKinematic = false;
		rigidbody.velocity = velocity;

		// Pairs with Shoot_Result in Finish_Shoot to keep the in-flight count balanced.
		if(player.isMe && GameLogic_Shotderby.instance != null)
		{
			GameLogic_Shotderby.instance.Shoot_Release();
		}
	}

	public void Set_Special()
	{
		isSpecial = true;
	}

	//------------------------------------------------------------------------------
	void FixedUpdate()
	{
		if(isShoot == false)
			return;

		// Time.deltaTime inside FixedUpdate is the fixed step, so this measures physics time since
		// release.
		shootTime += Time.deltaTime;

		if(shootTime >= limitShootTime)
		{
			Finish_Shoot(Get_FailType());
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if(isShoot == false)
			return;

		if(collision.collider.CompareTag("Goal"))
		{
			isTouchRing = true;
			Sound_Manager.PlaySound_Effect(SoundClipType.SoundClipType_ShottingBounce);

			GoalHoop hoop = collision.collider.GetComponentInParent<GoalHoop>();
			if(hoop != null)
			{
				hoop.ShotderbyCollisionRing();
			}
		}
		else if(collision.collider.CompareTag("BackBoard"))
		{
			isTouchBackBoard = true;
			Sound_Manager.PlaySound_Effect(SoundClipType.SoundClipType_ShottingBounce);
		}
		else if(collision.collider.CompareTag("Floor"))
		{
			Finish_Shoot(Get_FailType());
		}
	}

	// 골대 트리거 : 위에서 아래로 지나가면 골
	void OnTriggerEnter(Collider other)
	{
		if(isShoot == false)
			return;

		GoalHoop hoop = other.GetComponent<GoalHoop>();
		if(hoop == null || rigidbody.velocity.y >= 0f)
			return;

		ShotderbyGoalType goalType = ShotderbyGoalType.GoalType_Clean;
		// Backboard contact outranks ring contact: a ball that touched both scores as Bank.
		if(isTouchBackBoard)
		{
			goalType = ShotderbyGoalType.GoalType_Bank;
		}
		else if(isTouchRing)
		{
			goalType = ShotderbyGoalType.GoalType_Nice;
		}

		Finish_Shoot(goalType);

		// 골대 효과 : 콤보, 피버일 때는 크게
		bool isCombo = isFever;
		if(player.isMe)
		{
			// Shoot_Result has already counted this goal, so 2 means at least two goals in a row.
			isCombo |= GameLogic_Shotderby.instance != null && GameLogic_Shotderby.instance.comboCount >= 2;
		}
		else
		{
			isCombo |= player.enemyComboCount >= 2;
		}

		if(isCombo)
		{
			hoop.SendMessage("SendMessage_ShotderbyComoboGoalSuccess");
		}
		else
		{
			hoop.SendMessage("SendMessage_ShotderbyGoalSuccess");
		}
	}

	//------------------------------------------------------------------------------
	// 링이나 백보드에 닿았으면 miss, 아무것도 닿지 않으면 oops(에어볼)
	ShotderbyGoalType Get_FailType()
	{
		if(isTouchRing || isTouchBackBoard)
		{
			return ShotderbyGoalType.GoalType_Miss;
		}
		return ShotderbyGoalType.GoalType_Oops;
	}

	void Finish_Shoot(ShotderbyGoalType goalType)
	{
		// Clearing isShoot first makes any later collision, trigger or timeout ignore this ball,
		// so it reports once.
		isShoot = false;

		if(player.isMe && GameLogic_Shotderby.instance != null)
		{
			GameLogic_Shotderby.instance.Shoot_Result(this, goalType);
		}

		// 굴러가는 공 정리
		Destroy(gameObject, 2f);
	}
}
