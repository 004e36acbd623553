/*
 * Keeps a player's references, status flags and tuning values. Each FixedUpdate it recomputes what
 * the AI states and Team read: velocity, ground distance and direction to the ball and the enemy
 * goal, and the nearest opponent and teammate. It also rebuilds the list of nearby opponents and
 * the open direction away from them. Team combines locationDegree, openDegree and havingBallBonus
 * to choose its best attacker. The model swap replaces the model child and rebinds headBone by its
 * bone path.
 */
using UnityEngine;
using System.Collections.Generic;

// 선수 정보 : 상태들이 읽는 값들을 매 프레임 공, 골대, 다른 선수들로부터 갱신한다
public class PlayerInfo : MonoBehaviour
{
	public StateDictionary.TeamID teamID;
	public StateDictionary.PlayerPosition playerPosition;
	public Team team;
	public InPlayManager inPlay;
	public BasketBall ball;
	public ZoneSystem zoneSystem;
	public AISystem aiSystem;
	public PlayerAnimationControl animationControl;
	public PlayerMovingControl movingControl;

	public GameObject leftHand;
	public GameObject rightHand;
	public Transform headBone;
	public Transform destinationBall;
	public Transform model;

	// 상태
	public bool havingBall = false;
	public bool shouldPass = false;
	public bool amIreceiver = false;
	public bool backCourtSign = false;
	public bool curUserInput = false;
	public bool showOpenDiretion = false;
	public bool leftHandTouchingBall = false;
	public bool rightHandTouchingBall = false;
	public float havingBallBonus = 0f;
	public StateDictionary.PersonalActionState actionState;

	// 매 프레임 계산되는 값
	public float distanceFromBall;
	public float groundDistanceFromBall;
	public Vector3 ballDirection;
	public float ballWatchingTime;
	public float distanceFromEnemyGoal;
	public Vector3 enemyGoalDirection;
	public PlayerInfo nearestEnemy;
	public PlayerInfo nearestTeamMate;
	/// <summary>
	/// Rebuilt every update from the opponents within neighborRange on the ground plane.
	/// </summary>
	public LinkedList<PlayerInfo> neighbors = new LinkedList<PlayerInfo>();
	public int neighborCount;
	public float neighborRange = 3.5f;
	/// <summary>
	/// Ground distance to the nearest opponent; it keeps its last value if no opponent is found.
	/// </summary>
	public float openDegree;
	public Vector3 openDirection;
	/// <summary>
	/// 10 minus the ground distance to the enemy goal, and zero from behind the goal; 4 units away
	/// gives 6, 12 units gives -2.
	/// </summary>
	public float locationDegree;
	public Vector3 velocity;
	public float speed;

	// 능력치
	public float blockProbability = 50f;
	public float blockRange = 1f;
	public float stealTryIntervalTime = 3f;
	public float stealSuccessProbability = 30f;
	public float stealUserSuccessProbability = 50f;
	public float stealUserSuccessAngle = 90f;
	public float stealUserCoolTime = 1f;
	public float shootProbability = 60f;
	public float shootUserProbability = 1f;
	public float shootUserAbility = 0f;
	public float reboundUserRange = 1f;
	public AIDfficultData aiDifficultData = new AIDfficultData();

	private Vector3 prevPosition;

	void Awake()
	{
		if(aiSystem == null)			aiSystem = GetComponent<AISystem>();
		if(movingControl == null)		movingControl = GetComponent<PlayerMovingControl>();
		if(animationControl == null)	animationControl = GetComponentInChildren<PlayerAnimationControl>();
		// Seeded here so the first velocity is not measured from the world origin.
		prevPosition = transform.position;
	}

	void FixedUpdate()
	{
		Update_Info();
	}

	public void Update_Info()
	{
		Vector3 pos = transform.position;
		// Mathf.Max avoids dividing by zero; when deltaTime is 0 the next line forces speed to 0.
		// Inside FixedUpdate, Time.deltaTime is the fixed step.
		velocity = (pos - prevPosition) / Mathf.Max(Time.deltaTime, 0.0001f);
		velocity.y = 0f;
		speed = Time.deltaTime > 0f ? velocity.magnitude : 0f;
		prevPosition = pos;

		// 공
		Vector3 toBall = ball.transform.position - pos;
		distanceFromBall = toBall.magnitude;
		toBall.y = 0f;
		groundDistanceFromBall = toBall.magnitude;
		ballDirection = toBall.normalized;
		// A dot product above 0.5 means the ball is within about 60 degrees of facing; the timer
		// grows while that holds and resets otherwise.
		if(Vector3.Dot(transform.forward, ballDirection) > 0.5f) {
			ballWatchingTime += Time.deltaTime;
		} else {
			ballWatchingTime = 0f;
		}

		// 골대
		Vector3 toGoal = team.enemyGoal.position - pos;	toGoal.y = 0f;
		distanceFromEnemyGoal = toGoal.magnitude;
		enemyGoalDirection = toGoal.normalized;
		locationDegree = 10f - distanceFromEnemyGoal;
		if(!ShootScope.Get_EnableShootPos(pos, team.enemyGoal.position)) {
			locationDegree = 0f;	// 골대 뒤는 공격 위치가 아니다
		}

		// 주변 선수
		nearestEnemy = Get_Nearest(team.enemyTeam.player);
		nearestTeamMate = Get_Nearest(team.player);
		// 가까운 상대 선수로부터 멀어지는 방향, 없으면 골대 밑에서 벗어나는 방향
		neighbors.Clear();
		openDirection = Vector3.zero;
		for(int i = 0; i < team.enemyTeam.player.Length; i++) {
			PlayerInfo enemy = team.enemyTeam.player[i];
			Vector3 away = pos - enemy.transform.position;	away.y = 0f;
			float dist = away.magnitude;
			if(dist < neighborRange) {
				neighbors.AddLast(enemy);
				// Closer opponents push harder: with a range of 3.5, one at 1 unit weighs 2.5 and
				// one at 3 units weighs 0.5.
				openDirection += away.normalized * (neighborRange - dist);
			}
		}
		// With no opponent in range, or pushes that cancel out, the open direction falls back to
		// moving away from the goal.
		if(openDirection.sqrMagnitude < 0.0001f) {
			openDirection = -enemyGoalDirection;
		}
		neighborCount = neighbors.Count;
		openDirection = openDirection.normalized;
		if(nearestEnemy != null) {
			Vector3 toEnemy = nearestEnemy.transform.position - pos;	toEnemy.y = 0f;
			openDegree = toEnemy.magnitude;
		}
		if(havingBallBonus > 0f) {
			// Counts down in seconds and stops at zero.
			havingBallBonus = Mathf.Max(0f, havingBallBonus - Time.deltaTime);
		}
	}

	PlayerInfo Get_Nearest(PlayerInfo[] players)
	{
		PlayerInfo nearest = null;
		float best = float.MaxValue;
		// A null array yields null, and so does an array holding only this player.
		for(int i = 0; players != null && i < players.Length; i++) {
			// Skipping self keeps the nearest teammate from being the player itself.
			if(players[i] == this || players[i] == null) continue;
			float dist = (players[i].transform.position - transform.position).sqrMagnitude;
			if(dist < best) {
				best = dist;
				nearest = players[i];
			}
		}
		return nearest;
	}

	// 블록 충돌체 켜기/끄기
	public void Set_ColliderSig(bool sig)
	{
		// Affects every BoxCollider found on this object and its children, not only one.
		BoxCollider[] colliders = GetComponentsInChildren<BoxCollider>();
		for(int i = 0; i < colliders.Length; i++) {
			colliders[i].enabled = sig;
		}
	}

	public void Set_PlayerModel(StateDictionary.PlayerModelType modelType)
	{
		Change_Model(Player_ModelResources.Get_PlayerModel(modelType));
	}

	public void Set_PlayerModel(string resourceName)
	{
		Change_Model(Resources.Load(resourceName) as GameObject);
	}

	// 모델 교체
	void Change_Model(GameObject prefab)
	{
		if(prefab == null || model == null) {
			return;
		}
		// The new model takes the old one's name, parent and local pose before the old one is
		// destroyed.
		GameObject created = Instantiate(prefab) as GameObject;
		created.name = model.name;
		created.transform.parent = model.parent;
		created.transform.localPosition = model.localPosition;
		created.transform.localRotation = model.localRotation;

		// 머리 뼈는 새 모델의 같은 자리 뼈로 (머리 위 글자, 화면 밖 화살표가 따라간다)
		if(headBone != null) {
			string path = null;
			// Builds the path from just below model down to headBone; a chain model→A→B→head gives
			// "A/B/head".
			for(Transform t = headBone; t != null && t != model; t = t.parent) {
				path = path == null ? t.name : t.name + "/" + path;
			}
			Transform head = path != null ? created.transform.Find(path) : null;
			// If the new model has no bone at that path, headBone is left as it was.
			if(head != null) {
				headBone = head;
			}
		}

		Destroy(model.gameObject);
		model = created.transform;
	}
}
