using UnityEngine;

// 선수 이동 제어 : 목표 지점으로 땅 위를 이동하고 진행 방향이나 바라볼 대상으로 회전한다
public class PlayerMovingControl : MonoBehaviour
{
	public PlayerInfo player;
	public float forwardSpeed = 5f;
	public float dribbleSpeed = 4f;
	public float turnSpeed = 720f;
	public float arriveDistance = 0.1f;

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

	public void MoveTo(Vector3 pos)
	{
		pos.y = 0f;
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
			if(to.magnitude <= Mathf.Max(arriveDistance, step)) {
				Vector3 pos = groundDestination;	pos.y = transform.position.y;
				transform.position = pos;
				hasDestination = false;
			} else {
				moveDir = to.normalized;
				transform.position += moveDir * step;
			}
		}
		Set_Moving(moveDir != Vector3.zero);

		// 회전 : 바라볼 대상이 있으면 대상으로, 없으면 진행 방향으로
		Vector3 face = moveDir;
		if(lookTarget != null) {
			face = lookTarget.position - transform.position;
		}
		face.y = 0f;
		if(navOn && face.sqrMagnitude > 0.0001f) {
			transform.rotation = Quaternion.LookRotation(face);
		}
	}

	void Set_Moving(bool moving)
	{
		if(moving == isMoving) {
			return;
		}
		isMoving = moving;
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
