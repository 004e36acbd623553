/*
 * Central player component. Awake builds one component per state, Start enters Dribble, and every
 * transition goes through ChangeState. It owns the ball, which is created under the animation bone
 * when a dribble starts, the shot target goalPos, and the position indices Move uses. Shots come
 * from local swipes through ChangeToShoot, or from remote data through Enemy_ChangeToShoot, which
 * also stores the opponent's fever, combo and special flags for the Shoot state.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Player_ShotDerby : MonoBehaviour
{
	//------------------------------------------------------------------------------
	// 게임플레이어
	
	//------------------------------------------------------------------------------
	public PlayerBase_ShotDerby currentState;
	public PlayerAnimation_ShotDerby ani;
	
	/// <summary>
	/// Holds one disabled component per state, all on this object; ChangeState ignores values not
	/// in it.
	/// </summary>
	Dictionary<PlayerState_ShotDerby, PlayerBase_ShotDerby> stateDic;
	
	//------------------------------------------------------------------------------
	public bool isMe;
	public bool isSwipeStart;
	
	//------------------------------------------------------------------------------
	public BasketBall_Shotderby ball;
	public BasketBall_Shotderby ballPrefab;
	public BasketBall_Shotderby ballPrefab_Multi;
	int createBallCount = 0;
	public SkinnedMeshRenderer ren;
	
	//------------------------------------------------------------------------------
	// 마지막 슈팅 지점, 골대 지점
	
	public Vector3 goalPos = Vector3.zero;

	public int curPosIndex = -1;
	public int movePosIndex = -1;

 	public bool enemyFeverMode;
 	public int enemyComboCount;
 	public bool enemySpecial;

	//------------------------------------------------------------------------------
	void Awake()
	{
		MakeStateDic();
	}

	//------------------------------------------------------------------------------
	void MakeStateDic()
	{
		stateDic = new Dictionary<PlayerState_ShotDerby, PlayerBase_ShotDerby>();
		
		AddStateDic<PlayerDribble_Shotderby>(PlayerState_ShotDerby.ShotDerby_Dribble);
		AddStateDic<PlayerShoot_ShotDerby>(PlayerState_ShotDerby.ShotDerby_Shoot);
		AddStateDic<PlayerMove_ShotDerby>(PlayerState_ShotDerby.ShotDerby_Move);
		AddStateDic<PlayerPass_ShotDerby>(PlayerState_ShotDerby.ShotDerby_Pass);
		AddStateDic<PlayerResult_ShotDerby>(PlayerState_ShotDerby.ShotDerby_Result);
	}
	
	void AddStateDic<T>(PlayerState_ShotDerby enumType) where T : PlayerBase_ShotDerby
	{
		stateDic.Add(enumType, PlayerBase_ShotDerby.AddStateScript<T>(this));
	}
	
	//------------------------------------------------------------------------------
	// 공 생성하기
	public void Create_Ball()
	{
		// If the bone already holds a child, no ball is made and the ball field is kept.
		if(ani.ballAnimationBone.childCount >= 1)
			return;

		BasketBall_Shotderby prefab = null;

		{
			prefab = ballPrefab;
		}

		ball = Instantiate(prefab, ani.ballAnimationBone.position, Quaternion.identity) as BasketBall_Shotderby;
		ball.player = this;
		
		ani.Set_BallToAnimationBone(ball.gameObject);

		if(isMe && GameLogic_ShotderbyTutorial.instance == null)
		{
			// Only the local player outside the tutorial counts balls; the 5th, 10th and every
			// fifth ball after that are special.
			createBallCount++;

			// 5번째 볼마다
			if(createBallCount % 5 == 0)
			{
				ball.Set_Special();
			}
		}

	}
	
	//------------------------------------------------------------------------------
	void Start()
	{
		ChangeState(PlayerState_ShotDerby.ShotDerby_Dribble);
	}
	
	//------------------------------------------------------------------------------
	// 상태변경
	public void ChangeState(PlayerState_ShotDerby enumType, bool isSend = false)
	{
		if(stateDic.ContainsKey(enumType) == false)
			return;
		
		PlayerBase_ShotDerby.ChangeState(ref currentState, stateDic[enumType]);
	}
	
	//------------------------------------------------------------------------------
	// 회전
	public IEnumerator Co_Rotate(Quaternion start, Quaternion desti, float time, float speed)
	{
		float t = 0f;
		while(true)
		{
			// t advances by deltaTime * speed / time. It uses Lerp, not Slerp, and always ends
			// exactly at desti.
			t = Mathf.Clamp(t + Time.deltaTime * speed / time, 0f, 1f);
			this.transform.rotation = Quaternion.Lerp(start, desti, t);
			
			if(t >= 1f)
				break;
			
			yield return null;
		}
	}
	
	//------------------------------------------------------------------------------
	// 우리의 골대 방향을 리턴
	public Vector3 RotationToGoal()
	{
		Vector3 goalPos = GameLogic_Shotderby.instance.goal.transform.position;
		// Only the goal's height is zeroed, so the vector is flat only while the player stands at
		// y 0.
		goalPos.y = 0f;
		
		Vector3 dir = goalPos - this.transform.position;
		return dir;
	}
	
	//------------------------------------------------------------------------------
	// 슈팅 영역 체크
	public int ShootAreaIndex()
	{
		// Distance bands: up to 1.3 gives 4, up to 3.1 gives 3, up to 5.4 gives 2, and anything
		// farther gives 1. For example, 4.0 gives 2.
		float	goalDis					= RotationToGoal().magnitude;
		int shootArrayIndex			= 0;
		
		// 골대와 플레이어의 위치에 따라 다음 슈팅 거리 제한
		if(goalDis <= 1.3f)
		{
			shootArrayIndex = 4;
		}
		else if(goalDis <= 3.1f)
		{
			shootArrayIndex = 3;
		}
		else if(goalDis <= 5.4f)
		{
			shootArrayIndex = 2;
		}
		else
		{
			shootArrayIndex = 1;
		}
		return shootArrayIndex;
	}
	
	//------------------------------------------------------------------------------
	// 적의 슈팅
	public void Enemy_ChangeToShoot(Vector3 goalPos, Vector3 shootPos, bool isFever, int enemyComoboCount, bool isSpecial)
	{
		// 피버상태 저장
		enemyFeverMode = isFever;
		
		// 예측당한 위치 설정 : 플레이어가 위치가 있는 곳
		transform.position = shootPos;
		
		// 골대 위치 설정
		this.goalPos = goalPos;

		this.enemyComboCount = enemyComoboCount;
		this.enemySpecial = isSpecial;

		// 슈팅 상태로 돌입
		ChangeState(PlayerState_ShotDerby.ShotDerby_Shoot);
	}
	
	//------------------------------------------------------------------------------
	// 클라이언트
	public void ChangeToShoot(Vector3 goalPos)
	{
		// 골대 위치 설정
		this.goalPos = goalPos;
		
		// 슈팅 상태로 진입
		ChangeState(PlayerState_ShotDerby.ShotDerby_Shoot);
	}
	
	//------------------------------------------------------------------------------
	// 이동하기
	public void ChangeToMove(int moveIndex)
	{
		// A move is allowed only from Shoot and while time remains. currentState must already be
		// set, which Start does.
		if(currentState.stateType != PlayerState_ShotDerby.ShotDerby_Shoot || GameLogic_Shotderby.instance.remainTime <= 0f)
			return;
		
		movePosIndex = moveIndex;
		
		ChangeState(PlayerState_ShotDerby.ShotDerby_Move);
	}

	//------------------------------------------------------------------------------
	// 경기 종료
	public void ChangeToResult()
	{
		ChangeState(PlayerState_ShotDerby.ShotDerby_Result);
	}
}
