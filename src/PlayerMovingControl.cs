/*
 * Moves a player over the ground plane each physics step toward a destination set by MoveTo, which
 * clamps it to the court plus courtMargin. Speed is dribbleSpeed while the player holds the ball
 * and forwardSpeed otherwise. After moving, it pushes the player apart from the other players in
 * its inPlay list and turns it toward lookTarget, or toward its motion when there is none. Stop,
 * SetPosition and TurnOffNav drop the destination, and while nav is off there is no moving,
 * pushing or turning until TurnOnNav. The AI state's run and idle animation callbacks fire only
 * when the moving flag flips.
 */
using UnityEngine;

// 선수 이동 제어 : 목표 지점으로 땅 위를 이동하고 진행 방향이나 바라볼 대상으로 회전한다
public class PlayerMovingControl : MonoBehaviour
{
	public PlayerInfo player;
	public float forwardSpeed = 5f;
	public float dribbleSpeed = 4f;
	public float arriveDistance = 0.1f;
	public float keepDistance = 0.8f;	// 다른 선수와 겹치지 않는 거리

	public Vector3 groundDestination;
	public bool showDestination = false;
	public Transform lookTarget;

	private bool isMoving = false;
	private bool hasDestination = false;
	private bool navOn = true;

	void Awake()
	{
		if(player == null) {
			player = GetComponent<PlayerInfo>();
		}
		groundDestination = transform.position;
	}

	public float courtMargin = 2f;	// 코트 밖으로 나갈 수 있는 거리

	public void MoveTo(Vector3 pos)
	{
		// Height is dropped here, and on arrival FixedUpdate keeps the player's own y, so a
		// destination is only a point on the ground.
		pos.y = 0f;
		// 코트 안 (조금 밖까지) 으로만 이동
		if(player != null && player.zoneSystem != null) {
			Vector3 leftTop = player.zoneSystem.leftTop.position, rightBottom = player.zoneSystem.rightBottom.position;
			// Min and Max let the two corners lie either way round; for example, corners at x -10
			// and 10 with a margin of 2 allow x from -12 to 12.
			pos.x = Mathf.Clamp(pos.x, Mathf.Min(leftTop.x, rightBottom.x) - courtMargin, Mathf.Max(leftTop.x, rightBottom.x) + courtMargin);
			pos.z = Mathf.Clamp(pos.z, Mathf.Min(leftTop.z, rightBottom.z) - courtMargin, Mathf.Max(leftTop.z, rightBottom.z) + courtMargin);
		}
		groundDestination = pos;
		hasDestination = true;
	}

	public void Stop()
	{
		groundDestination = transform.position;
		groundDestination.y = 0f;
		hasDestination = false;
		Set_Moving(false);
	}

	public void LookAt(Transform target)
	{
		lookTarget = target;
	}

	public void ClearChase()
	{
		Stop();
	}

	public void ClearLookTarget()
	{
		lookTarget = null;
	}

	public void AllClear()
	{
		ClearChase();
		ClearLookTarget();
	}

	public void SetPosition(Vector3 pos)
	{
		transform.position = pos;
		Stop();
	}

	public void TurnOffNav()
	{
		navOn = false;
		Stop();
	}

	public void TurnOnNav()
	{
		navOn = true;
	}

	void FixedUpdate()
	{
		Vector3 moveDir = Vector3.zero;
		if(navOn && hasDestination) {
			Vector3 to = groundDestination - transform.position;	to.y = 0f;
			float speed = (player != null && player.havingBall) ? dribbleSpeed : forwardSpeed;
			float step = speed * Time.deltaTime;
			// Arrival snaps to the destination when it is within arriveDistance or within one
			// step, so the player never overshoots it; for example, 5 units/s over a 0.02 s step
			// is a 0.1 step.
			if(to.magnitude <= Mathf.Max(arriveDistance, step)) {
				Vector3 pos = groundDestination;	pos.y = transform.position.y;
				transform.position = pos;
				hasDestination = false;
			} else {
				moveDir = to.normalized;
				transform.position += moveDir * step;
			}
		}
		// This runs every step, but Set_Moving acts only when the flag changes, so the animation
		// is not restarted each frame.
		Set_Moving(moveDir != Vector3.zero);
		Keep_Distance();

		// 회전 : 바라볼 대상이 있으면 대상으로, 없으면 진행 방향으로
		Vector3 face = moveDir;
		if(lookTarget != null) {
			face = lookTarget.position - transform.position;
		}
		face.y = 0f;
		// The threshold skips turning when there is no motion and no target, or when the target
		// stands on the player, since that direction would be near zero.
		if(navOn && face.sqrMagnitude > 0.0001f) {
			transform.rotation = Quaternion.LookRotation(face);
		}
	}

	// 다른 선수와 겹치면 서로 밀어낸다
	void Keep_Distance()
	{
		if(!navOn || player == null || player.inPlay == null) {
			return;
		}
		PlayerInfo[] players = player.inPlay.player;
		for(int i = 0; i < players.Length; i++) {
			if(players[i] == player) continue;
			Vector3 away = transform.position - players[i].transform.position;	away.y = 0f;
			float dist = away.magnitude;
			if(dist < keepDistance) {
				// Only this player moves, by half the overlap: 0.5 apart with keepDistance 0.8
				// moves it 0.15. Players on the same spot go along transform.right.
				Vector3 dir = dist > 0.001f ? away / dist : transform.right;
				transform.position += dir * (keepDistance - dist) * 0.5f;
			}
		}
	}

	void Set_Moving(bool moving)
	{
		if(moving == isMoving) {
			return;
		}
		isMoving = moving;
		// isMoving is already updated here, so a change made while there is no AI state is not
		// played once one appears.
		if(player == null || player.aiSystem == null || player.aiSystem.currentState == null) {
			return;
		}
		if(moving) {
			player.aiSystem.currentState.Callback_PlayRunAnimation();
		} else {
			player.aiSystem.currentState.Callback_PlayIdleAnimation();
		}
	}
}
