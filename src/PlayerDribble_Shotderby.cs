/*
 * Dribble state: it faces the goal, shows the dribble idle with a new ball and, for the local
 * player, turns an upward swipe from the lower screen into a shot target. Check_Swipe alternates
 * between waiting for a press in the start zone and polling for the end of the swipe, raising the
 * power gauge as the finger moves. Swipe then turns the swipe's length into extra or reduced shot
 * distance and its sideways angle into a narrowed direction, and hands the point to ChangeToShoot.
 */
using UnityEngine;

public class PlayerDribble_Shotderby : PlayerBase_ShotDerby
{
	Vector3 swipeStartPos			= Vector3.zero;
	Vector3 swipeEndPos				= Vector3.zero;
	
	float screenHeight;
	float fullSwipeHeight;
	
	bool isDown;

	float swipeStartTime;

	void Awake()
	{
		stateType = PlayerState_ShotDerby.ShotDerby_Dribble;

		screenHeight = Screen.height;
		// A full-power swipe covers 66% of the screen height, read once here. At 1080 pixels that
		// is about 712.8.
		fullSwipeHeight = screenHeight * 0.66f;
	}

	public override void StateAction_Start()
	{	
		transform.forward = player.RotationToGoal();
		player.ani.Play_StateName(StateDictionary.PlayerAnimationState.Dribble_Idle);

		player.Create_Ball();
		
		Init_Variable();

		if(player.isMe)
		{
			UI_ShotDerbyIngame.instance.Init_ShootGage(Get_CleanDis());
		}

		// While the tutorial runs, the hand hint is shown and its tween finished again each time a
		// dribble starts.
		if (GameLogic_ShotderbyTutorial.instance != null)
		{
			UI_ShotDerbyIngame.instance.tween_Hand.gameObject.SetActive(true);
			UI_ShotDerbyIngame.instance.FinishTween_Hand();
		}
		player.isSwipeStart = false;
	}

	public override void StateAction_Stop()
	{
		Init_Variable();
		player.isSwipeStart = false;
	}
	
	void Init_Variable()
	{
		isDown = false;
		swipeStartTime = 0f;
		swipeStartPos			= Vector3.zero;
		swipeEndPos				= Vector3.zero;
	}

	void Update()
	{
		// 자기 자신일 때만
		if(player.isMe == false) return;

		Check_Swipe();
	}
	
	void Check_Swipe()
	{
		if(!isDown)
		{
			isDown = Check_SwipeStart();
		}
		// 손가락을 뗐을 때
		else if(isDown && Check_SwipeEnd())
		{
			player.isSwipeStart = false;
			isDown = false;
			Swipe();
		}
	}

	bool Check_SwipeStart()
	{
		if(Input.GetMouseButtonDown(0))
		{
				Transform cam = InPlayManager.Instnace.gameViewCamera.transform;
				Vector3 viewPos = cam.camera.ScreenToViewportPoint(Input.mousePosition);

				// Press must land at x 16–86% and in the bottom 34% of the viewport, and must not
				// hit a UI element.
				if((0.16f <= viewPos.x && viewPos.x <= 0.86f) && (0f <= viewPos.y && viewPos.y <= 0.34f) && !UICamera.Raycast (Input.mousePosition))
				{
					swipeStartTime = Time.realtimeSinceStartup;
					swipeStartPos = Input.mousePosition;

					if (GameLogic_ShotderbyTutorial.instance != null)
					{
						UI_ShotDerbyIngame.instance.tween_Hand.gameObject.SetActive(false);
					}

					player.isSwipeStart = true;
					return true;
				}
		}
		return false;
	}

	bool Check_SwipeEnd()
	{
		swipeEndPos = Input.mousePosition;

		float swipeRate;
		swipeRate = Mathf.Clamp((swipeEndPos.y - swipeStartPos.y) / fullSwipeHeight, 0f, 1f);

		// 파워게이지
		float curFillAmount = UI_ShotDerbyIngame.instance.sprite_Gage.fillAmount;
		// The gauge only rises; curFillAmount is read before it is raised.
		if(player.isMe && swipeRate >= curFillAmount)
		{
			UI_ShotDerbyIngame.instance.Set_ShootGage(swipeRate);
		}

		// 0.5초 이상이 지나거나 터치를 땠을 떄,
		if(Time.realtimeSinceStartup - swipeStartTime >= 0.5f || Input.GetMouseButtonUp(0) || swipeRate < curFillAmount)
		{
			// 슛 방향 - 범위제한?
			if(swipeEndPos.y < swipeStartPos.y)
			{
				swipeEndPos.y = swipeStartPos.y;
			}

			return true;
		}
		return false;
	}
	
	void Swipe()
	{
		// Screen x becomes local sideways and screen y becomes local forward.
		Vector3 shootDir = new Vector3(swipeEndPos.x - swipeStartPos.x, 0f, swipeEndPos.y - swipeStartPos.y);
		Vector3 goalPos = GameLogic_Shotderby.instance.goal.transform.position;
		Vector3 shootPos = Vector3.zero;
		float shootForwardDis = player.RotationToGoal().magnitude;

		float swipeRate = Mathf.Clamp(shootDir.z / fullSwipeHeight, 0f, 1f);
		float cleanDis = Get_CleanDis();
		
		// The rate equal to Get_CleanDis adds nothing. For example, in area 2 (0.625) a full swipe
		// adds (1 - 0.625) * 3 = 1.125 units past the goal distance, and a half swipe subtracts
		// 0.375.
		float offsetDis = (swipeRate - cleanDis) * 3f;
		shootForwardDis += offsetDis;
		
		shootDir.Normalize();

		float dot = Vector3.Dot(Vector3.forward, shootDir);
		float maxAngle = 50f;
		// Swipes within 6 degrees of straight are snapped to straight forward.
		if(dot >= Mathf.Cos(Mathf.Deg2Rad * 6f))
		{
			shootDir = Vector3.forward;
		}
		else
		{
			float divideAngle = 1f;
			
			int shootAreaIndex = player.ShootAreaIndex();
			if(shootAreaIndex >= 3)
			{
				divideAngle = 2f;
			}
			else if(shootAreaIndex == 2)
			{
				divideAngle = 4f;
			}
			else
			{
				divideAngle = 6f;
			}
			
			
			// Angle is clamped to 1–50 degrees, then (angle - 1) / divideAngle. A 25 degree swipe
			// gives 6 degrees in area 2 (÷4) and 12 degrees in areas 3–4 (÷2), so at most about
			// 8.2 degrees far out (÷6).
			float angleTemp = Mathf.Clamp(Mathf.Acos(dot) * Mathf.Rad2Deg, 1f, maxAngle);
			float baseAngle = (angleTemp - 1f) / divideAngle;
			
			float cos = Mathf.Cos(baseAngle * Mathf.Deg2Rad);
			float sin = Mathf.Sin(baseAngle * Mathf.Deg2Rad);
			
			float shootAngleX = sin;
			float shootAngleZ = cos;
			
			if(shootDir.x >= 0f)
			{
				shootDir.x = shootAngleX;
			}
			else
			{
				shootDir.x = -shootAngleX;
			}
			
			shootDir.z = shootAngleZ;
			shootDir.Normalize();
		}

 		// Local to world. StateAction_Start turned the player toward the goal, so local forward
 		// points at the goal.
 		Vector3 realShootDir = transform.TransformDirection(shootDir).normalized;
		shootPos = transform.position + realShootDir * shootForwardDis;
		shootPos.y = goalPos.y;



		// 10퍼센트의 확률로 청소
		if(GameLogic_Shotderby.instance.useItemClean && Random.value <= 0.1f)
		{
			shootPos = goalPos;
		}

		player.ChangeToShoot(shootPos);
	}

	/// <summary>
	/// Returns the swipe rate that adds no distance offset. It also seeds the gauge: area 4 gives
	/// 0.375, area 3 gives 0.5, area 2 gives 0.625 and area 1 gives 0.75.
	/// </summary>
	float Get_CleanDis()
	{
		int shootAreaIndex = player.ShootAreaIndex();
		float cleanDis;
		
		// 골대와 플레이어의 위치에 따라 다음 슈팅 거리 제한
		if(shootAreaIndex == 4)
		{
			cleanDis = 0.3f + 0.075f;
		}
		else if(shootAreaIndex == 3)
		{
			cleanDis = 0.4f + 0.1f;
		}
		else if(shootAreaIndex == 2)
		{
			cleanDis = 0.5f + 0.125f;
		}
		else
		{
			cleanDis = 0.6f + 0.15f;
		}
		
		return cleanDis;
	}

}
