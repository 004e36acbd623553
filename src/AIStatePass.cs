/*
 * Runs one AI pass from choice to release. CheckCondition lets an AI-controlled ball holder pass
 * only at his throw-in spot or when shouldPass is set, a receiver exists, and a difficulty-based
 * random skip does not stop it. ActionState picks the receiver, stops the player and starts the
 * Pass animation. Update releases the ball on the animation's pass event, and
 * Callback_FinishAnimation releases it at the animation's end if no event came. Pass_Relese throws
 * a direct or bound pass that only the receiver may catch. After the animation ends, Update hands
 * control to roaming.
 */
using UnityEngine;
using StateDictionary;

public class AIStatePass : AIState 
{
	public float passSpeed = 10f;			// 공의 수평 속도
	public float maxFlyTime = 0.8f;			// 먼 패스도 이 시간 안에 (높이 뜨지 않도록)
	public float receiveHeight = 1.2f;		// 받는 선수의 가슴 높이
	public float boundPassCheckWidth = 1f;	// 패스 경로에 이 거리 안으로 적이 있으면 바운드 패스

	PlayerInfo receiver;

	/// <summary>
	/// Set once the ball leaves the hands, so the animation event and the animation's end never
	/// both release it.
	/// </summary>
	bool releasePass = false;
	bool finishPassAnimation = false;

	/// <summary>
	/// Time of the last random skip; it starts at 0, so the first roll can come once realtime
	/// passes passIgnoreTime.
	/// </summary>
	float prevIgnorePassTime = 0;

	public override void InitState()
	{
		stateEnum = StateDictionary.AIState.AISTATE_PASS;
	}

	public override bool Check_CanUserInputAction(UIEventEnum_Action action)
	{
		// 공을 놓은 뒤에는 이동 가능
		if(releasePass && action == UIEventEnum_Action.UIGameEvent_Move){
			return true;
		}

		return false;
	}

	public override bool CheckCondition()
	{
		// 사용자가 직접 플레이어를 조작하는 상황에서는 버튼으로만 패스한다.
		if(player.curUserInput)
			return false;

		if(!player.havingBall || !player.inPlay.enableThrow || player.animationControl.isJumping){
			return false;
		}

		if(player.ball.state == BallState.OUT_OF_PLAY){
			// 스로인 : 스로인 위치에 도착한 뒤에 패스
			if(!player.inPlay.gameRule.curHalfCourtViolation){
				Vector3 throwInPosition = player.transform.position;
				// A team that is neither north nor south keeps its own position, so the 0.5 m
				// distance check passes.
				if(player.teamID == TeamID.NORTH_TEAM){
					throwInPosition = player.inPlay.northThrowIn.position;
				}else if(player.teamID == TeamID.SOUTH_TEAM){
					throwInPosition = player.inPlay.southThrowIn.position;
				}

				if(Vector3.Distance(throwInPosition, player.transform.position) > 0.5f){
					return false;
				}
			}
		}else if(player.ball.state == BallState.BELONG_TO_NORTH || player.ball.state == BallState.BELONG_TO_SOUTH){
			if(!player.shouldPass){
				return false;
			}
		}else{
			// Any other ball state, such as a pass or a loose ball in flight, never passes.
			return false;
		}

		if(Get_PassTarget() == null){
			return false;
		}

		// After a skip, every check fails for passIgnoreTime seconds; after that each check rolls
		// 0.1 to 100 and skips again if the roll is at most passIgnoreProbability. For example, a
		// probability of 20 skips about one roll in five.
		if((Time.realtimeSinceStartup - prevIgnorePassTime) > player.aiDifficultData.passIgnoreTime){
			float randPercent = UnityEngine.Random.Range(.1f, 100f);

			if(randPercent <= player.aiDifficultData.passIgnoreProbability){
				prevIgnorePassTime = Time.realtimeSinceStartup;
				return false;
			}else{
				return true;
			}
		}else{
			return false;
		}
	}

	// 공격하기 가장 좋은 위치의 팀원, 없으면 가장 열려있고 깊이 들어간 팀원
	PlayerInfo Get_PassTarget()
	{
		PlayerInfo target = player.team.inBestPositionToAttack;

		// The team's pick is used unless it is empty or the holder himself.
		if(target != null && target != player){
			return target;
		}

		target = null;
		float bestDegree = float.MinValue;
		for(int i = 0; i < player.team.player.Length; i++){
			PlayerInfo mate = player.team.player[i];
			if(mate == player){
				continue;
			}

			// The best sum of openness and location wins, and a tie keeps the earlier mate; the
			// result is null only when there is no other mate.
			float degree = mate.openDegree + mate.locationDegree;
			if(degree > bestDegree){
				bestDegree = degree;
				target = mate;
			}
		}

		return target;
	}

	void Update()
	{
		if(player.inPlay.playState != StateDictionary.PlayState.PLAY){
			return;
		}

		if(!releasePass){
			// 놓기 전에 공을 잃었다 (공수 교체 등)
			if(!player.havingBall){
				if(!CheckChildren()){
					if(player.team.actionState == TeamActionState.OFFENSE){
						aiSystem.ChangeAIState_ToWanted(StateDictionary.AIState.AISTATE_ROAMING, false);
					}else{
						aiSystem.ChangeAIState_ToWanted(StateDictionary.AIState.AISTATE_MANMARKING, false);
					}
				}
				return;
			}

			// 받을 선수가 없으면 드리블로
			if(receiver == null){
				aiSystem.ChangeAIState_ToWanted(StateDictionary.AIState.AISTATE_DRIBBLE, false);
				return;
			}
		}

		// The animation event sets the flag and it is cleared at once, so it acts a single time; a
		// late event after release does nothing.
		if(player.animationControl.enablePass){
			player.animationControl.enablePass = false;
			if(!releasePass){
				Pass_Relese();
			}
			return;
		}

		if(finishPassAnimation && !CheckChildren()){
			aiSystem.ChangeAIState_ToWanted(StateDictionary.AIState.AISTATE_ROAMING, false);
		}
	}

	public override void Callback_FinishAnimation(StateDictionary.PlayerAnimationState state)
	{
		if(state == StateDictionary.PlayerAnimationState.Pass){
			// 애니메이션 이벤트가 없었으면 끝에서 놓는다.
			if(!releasePass && receiver != null && player.havingBall){
				Pass_Relese();
			}
			finishPassAnimation = true;
		}
	}

	void Pass_Relese()
	{
		BasketBall ball = player.ball;
		bool isThrowIn = ball.state == BallState.OUT_OF_PLAY;

		Vector3 startPoint = ball.transform.position;

		ball.transform.parent = null;
		ball.rigidbody.isKinematic = false;
		ball.rigidbody.useGravity = true;
		ball.enableBlockBall = false;

		bool isBound = Check_BoundPass(startPoint);
		if(isBound){
			ball.state = BallState.BOUNDPASS;
			ball.rigidbody.velocity = Get_BoundPassVelocity(startPoint);
		}else{
			ball.state = BallState.PASS;
			ball.rigidbody.velocity = Get_PassVelocity(startPoint);
		}

		// 받을 선수만 공을 잡도록 (패스한 선수가 다시 잡지 않도록)
		ball.Set_ActionPlayer(receiver);
		player.inPlay.UnCheck_Receiver();
		receiver.amIreceiver = true;

		player.havingBall = false;
		player.team.LostBall();

		// 스로인 패스로 경기 시간이 다시 흐른다.
		if(isThrowIn){
			player.inPlay.enableGameTimer = true;
		}

		releasePass = true;

		Debug.Log("pass: " + player.name + " -> " + receiver.name + (isBound ? " (bound)" : ""));
	}

	// 패스 경로 가까이에 적이 있는지
	bool Check_BoundPass(Vector3 startPoint)
	{
		// The check is done on the ground plane, ignoring heights.
		Vector3 start = startPoint;					start.y = 0;
		Vector3 end = receiver.transform.position;	end.y = 0;
		Vector3 dir = end - start;
		float length = dir.magnitude;

		// 짧거나 긴 패스는 바운드 하지 않는다.
		if(length < 3f || length > 7f){
			return false;
		}
		dir /= length;

		Team enemy = player.team.enemyTeam;
		for(int i = 0; i < enemy.player.Length; i++){
			Vector3 toEnemy = enemy.player[i].transform.position - start;
			toEnemy.y = 0;

			float along = Vector3.Dot(toEnemy, dir);
			// Only enemies between the two ends count: ahead of the passer and short of the
			// receiver.
			if(along <= 0 || along >= length){
				continue;
			}
			// This is the enemy's sideways distance from the pass line; with the default width of
			// 1, an enemy 0.8 m off the line makes the pass a bound pass.
			if((toEnemy - dir * along).magnitude < boundPassCheckWidth){
				return true;
			}
		}

		return false;
	}

	// 받는 선수의 가슴 높이로 (받는 선수는 멈춰서 공을 기다린다)
	Vector3 Get_ReceivePoint(Vector3 startPoint, float speed, out float flyTime)
	{
		Vector3 target = receiver.transform.position;
		Vector3 ground = target - startPoint;	ground.y = 0;
		// Examples at speed 10: a 6 m pass flies 0.6 s, a 12 m pass is cut to maxFlyTime 0.8 s,
		// and a 1 m pass is raised to 0.2 s.
		flyTime = Mathf.Clamp(ground.magnitude / speed, 0.2f, maxFlyTime);

		target.y = receiveHeight;
		return target;
	}

	Vector3 Get_PassVelocity(Vector3 startPoint)
	{
		float flyTime;
		Vector3 target = Get_ReceivePoint(startPoint, passSpeed, out flyTime);

		// The ballistic launch v = d/t - g t / 2 puts the ball on the target after flyTime; with g
		// = (0, -9.81, 0), 0.6 s adds about 2.9 m/s upward.
		return (target - startPoint) / flyTime - Physics.gravity * flyTime * 0.5f;
	}

	// 2/3 지점에서 바닥에 한 번 튀긴다. (아래로 던진다)
	Vector3 Get_BoundPassVelocity(Vector3 startPoint)
	{
		float flyTime;
		Vector3 target = Get_ReceivePoint(startPoint, passSpeed, out flyTime);

		// The bounce point lies 66% of the way along, at the height of the ball's centre on the
		// floor. The path after the bounce is left to physics.
		Vector3 boundPoint = startPoint + (target - startPoint) * 0.66f;
		boundPoint.y = player.ball.centerOffset;

		// This caps the time at a drop from rest, so the throw goes downward. Example with gravity
		// 9.81: from 1.2 m to a centre offset of 0.12 m, the drop is 1.08 m, giving about 0.47 s.
		// A drop under 0.1 m is treated as 0.1 m.
		float maxBoundTime = Mathf.Sqrt(2f * Mathf.Max(startPoint.y - boundPoint.y, 0.1f) / -Physics.gravity.y);
		float boundTime = Mathf.Min(flyTime * 0.66f, maxBoundTime);

		return (boundPoint - startPoint) / boundTime - Physics.gravity * boundTime * 0.5f;
	}

	public override void StopState()
	{
		// All per-pass state is cleared, so a stale event or receiver can't carry over into the
		// next pass.
		player.animationControl.enablePass = false;
		releasePass = false;
		finishPassAnimation = false;
		receiver = null;

		player.movingControl.ClearLookTarget();
	}

	public override void ActionState()
	{
		releasePass = false;
		finishPassAnimation = false;
		player.animationControl.enablePass = false;

		// 유저는 누른 버튼의 선수에게
		receiver = null;
		// A user's holder passes to the team's chosen receiver; an empty choice or the holder
		// himself falls back to the AI pick.
		if(player.curUserInput){
			receiver = player.team.passReceiver;
		}
		if(receiver == null || receiver == player){
			receiver = Get_PassTarget();
		}

		player.movingControl.Stop();
		player.movingControl.ClearChase();

		// With no receiver, no animation starts, and the next Update switches to dribbling.
		if(receiver != null){
			player.movingControl.LookAt(receiver.transform);
			player.animationControl.CrossFade_StateName(StateDictionary.PlayerAnimationState.Pass, 0.1f, false);
			// The ball goes onto the animation bone so that it moves with the pass animation until
			// release.
			player.animationControl.Set_BallToAnimationBone();
		}
	}
}
