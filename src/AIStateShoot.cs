/*
 * Runs one shot from wind-up to landing and decides when the AI takes one. ActionState resets the
 * per-shot flags and may pick a special shot or dunk by position and distance; otherwise it plays
 * the plain shoot animation. When the animation raises enableShoot, Update calls Shoot_Relese,
 * which frees the ball and sets its launch velocity through Get_BallVelocity2. For the user team,
 * the C-button release time compared with the ball's release time (baseShootTime) sets the value
 * passed to the accuracy lookup. A release up to 0.15 s after the ball leaves re-aims it. Once a
 * shoot animation ends, Update returns to roaming, and StopState clears everything, including any
 * dunk slow motion.
 */
using UnityEngine;
using System.Collections;

public class AIStateShoot : AIState 
{
	BasketBall ball;

	/// <summary>
	/// maxShootDistance and minOpen hold defaults only until CheckCondition overwrites them for the
	/// player's position.
	/// </summary>
	float maxShootDistance = 2.2f;
	float minOpen = -2.5f;

	/// <summary>
	/// The three times below are realtimeSinceStartup stamps, and 0 means not yet recorded.
	/// </summary>
	float baseShootTime = 0;
	float buttonReleseTime = 0;

	float buttonDownTime = 0;

	/// <summary>
	/// Window in seconds after the ball leaves in which a late button release still changes the
	/// shot.
	/// </summary>
	float allowAfterReleseTime = 0.15f;

	bool releseShoot = false;
	bool finishShootAnimation = false;
	
	bool isFake = false;

	bool isDunk = false;
	bool isAttachRing = false;

	bool isOnehandDunk = false;
	bool isSpecail = false;

	float prevIgnoreShootTime = 0;

	GoalHoop enemyGoalHoop;

	public override void InitState ()
	{
		stateEnum = StateDictionary.AIState.AISTATE_SHOOT;
	}

	public override bool Check_CanUserInputAction (UIEventEnum_Action action)
	{
		// After the ball is released, the A button is accepted again.
		if(releseShoot && action == UIEventEnum_Action.UIGameEvent_Abutton){
			return true;
		}
		
		if(action == UIEventEnum_Action.UIGameEvent_Move && finishShootAnimation){
			return true;
		}
		
		// A and B are accepted only while a fake is playing.
		if(action == UIEventEnum_Action.UIGameEvent_Abutton || 
			action == UIEventEnum_Action.UIGameEvent_Bbutton){	//팀원 교체
			if(isFake){
				return true;	
			}else{
				return false;
			}
		}else if(action == UIEventEnum_Action.UIGameEvent_CbuttonRelese){
			// A release within 0.05 s of the press during the Shoot animation counts as a tap and
			// turns the shot into a fake.
			if(Time.realtimeSinceStartup - buttonDownTime <= 0.05f && player.animationControl.IsCurState(StateDictionary.PlayerAnimationState.Shoot)){
				GotoShootFake();
				return false;
			}
			// Only the first release is stored. If the ball has already left, the release either
			// re-aims it inside the window or is dropped back to 0, so Co_DelaydShootTiming still
			// reports it as late.
			if(buttonReleseTime == 0 ){
				buttonReleseTime = Time.realtimeSinceStartup;
				if(releseShoot && buttonReleseTime - baseShootTime < allowAfterReleseTime){
					ChangeBallVel_AfterRelese();
				}else if(releseShoot){
					buttonReleseTime = 0;
				}
			}
		}else if(action == UIEventEnum_Action.UIGameEvent_CbuttonPress){
			// Pressing C again during a fake resumes the real shot.
			buttonDownTime = Time.realtimeSinceStartup;
			if(isFake){
				RunturnToShoot();
			}
		}
		
		return false;
	}

	void GotoShootFake()
	{
		isFake = true;
		player.animationControl.Set_BallToAnimationBone();
		player.animationControl.Play_StateName(StateDictionary.PlayerAnimationState.Shoot_Fake);
	}
	void RunturnToShoot()
	{
		isFake = false;
		player.animationControl.Play_StateName(StateDictionary.PlayerAnimationState.Shoot);
		player.animationControl.Set_BallToDefaultBone();
	}

	void ChangeBallVel_AfterRelese()
	{
		// The button was released after the ball here, so the gap is negative. Example: 0.1 s
		// late, shootUserProbability 1, shootUserAbility 0.05 gives |−0.1| − 0.05 = 0.05, sign
		// restored, releseTime 0.95.
		float releaseAfterTime = baseShootTime - buttonReleseTime;

		// SynergyBonus_Shoot
		releaseAfterTime *= player.shootUserProbability;

		float reverse = 1;
		if(releaseAfterTime < 0){ 
			reverse = -1; 
		}

		// shootUserAbility works as a tolerance: any gap at or below it gives exactly 1. The clamp
		// keeps the result within 1 ± 5.
		releaseAfterTime = Mathf.Clamp(Mathf.Abs(releaseAfterTime) - player.shootUserAbility, 0, 5f) * reverse;
		
		float releseTime = 1 + releaseAfterTime;
		
		player.ball.rigidbody.velocity = Get_BallVelocity2(releseTime);
		
		// A counted late release cancels the "Too Late" message.
		StopCoroutine("Co_DelaydShootTiming");
	}

	void Update()
	{
		if(player.inPlay.playState != StateDictionary.PlayState.PLAY){
			return;
		}


		// enableShoot is consumed once here, so Shoot_Relese runs a single time per raise.
		if(player.animationControl.enableShoot){
			player.animationControl.enableShoot = false;			
			Shoot_Relese();
			return;
		}
		
		// CheckChildren is given the chance to take over before falling back to roaming.
		if(finishShootAnimation && !CheckChildren()){
			aiSystem.ChangeAIState_ToWanted(StateDictionary.AIState.AISTATE_ROAMING, false);
		}
	}
	
	public override void Callback_FinishAnimation (StateDictionary.PlayerAnimationState state)
	{
		// Shoot_Fake is absent from this list, so a fake never ends the state.
		if(state == StateDictionary.PlayerAnimationState.Shoot ||
		   state == StateDictionary.PlayerAnimationState.Shoot_DoubleClutch ||
			state == StateDictionary.PlayerAnimationState.Shoot_Fadeway ||
			state == StateDictionary.PlayerAnimationState.Shoot_Hook ||
			state == StateDictionary.PlayerAnimationState.Shoot_ForwardDunk ||
			state == StateDictionary.PlayerAnimationState.Shoot_CenterTwoHandDunk ||
			state == StateDictionary.PlayerAnimationState.Shoot_CenterOneHandDunk ||
			state == StateDictionary.PlayerAnimationState.Shoot_ForwardDunkLong ||
			state == StateDictionary.PlayerAnimationState.Shoot_CenterDunkLong ||
			state == StateDictionary.PlayerAnimationState.Shoot_NewDunk1 ||
			state == StateDictionary.PlayerAnimationState.Shoot_NewDunk2){
			finishShootAnimation = true;
		}
	}

	public override bool CheckCondition()
	{
		// 사용자가 직접 플레이어를 조작하는 상황에서는 이 상태를 거치지 않도록 한다.
		if(player.curUserInput)
			return false;
		
		// In the final second, whichever team holds the ball, this returns true before any
		// position or distance test.
		if(player.inPlay.remainedGameTime <= 1){
			if(player.ball.state == StateDictionary.BallState.BELONG_TO_NORTH ||
			   player.ball.state == StateDictionary.BallState.BELONG_TO_SOUTH){ //따흔 경기 종료전에 던진다.
				return true;
			}
		}
		// Only the team's chosen attacker may shoot.
		if(player != player.team.inBestPositionToAttack){
			return false;
		}
		if(!ShootScope.Get_EnableShootPos(player.transform.position, player.team.enemyGoal.transform.position)){
		}
		if(player.inPlay.zoneSystem.IsRightUnderTheGoal(player.transform.position)){
			return false;
		}

		// disable to shoot
		if(player.playerPosition != StateDictionary.PlayerPosition.CENTER){
			// A minimum distance to the goal: 1.5 for non-centers and 0.5 for centers.
			if(player.distanceFromEnemyGoal < 1.5f){
				return false;
			}
		}else{
			if(player.distanceFromEnemyGoal < 0.5f){
				return false;
			}
		}

		// The default case keeps whatever minOpen was last set.
		switch(player.playerPosition){
		case StateDictionary.PlayerPosition.CENTER:
			maxShootDistance = 7f;
			minOpen = 1.5f;
			break;
		case StateDictionary.PlayerPosition.FORWARD:
			maxShootDistance = 4.5f;
			minOpen = 2.5f;
			break;
		case StateDictionary.PlayerPosition.GUARD:
			maxShootDistance = 2.2f;
			minOpen = 3.5f;
			break;
		default:
			maxShootDistance = 3f;
			break;
		}

		// 착지후 슛하는 경우 제외
		if(player.locationDegree > maxShootDistance && player.openDegree > minOpen && 
			!player.animationControl.isJumping &&
		   (Time.realtimeSinceStartup - prevIgnoreShootTime) > player.aiDifficultData.shootIgnoreTime	){

			// Example: shootIgnoreProbability 30 declines roughly 30% of eligible checks. Each
			// decline stamps prevIgnoreShootTime, and no shot is taken until shootIgnoreTime has
			// passed.
			float randPercent = UnityEngine.Random.Range(.1f, 100f);
			
			if(randPercent <= player.aiDifficultData.shootIgnoreProbability){
				prevIgnoreShootTime = Time.realtimeSinceStartup;
				return false;
			}else{
				return true;
			}
		}else{
			return false;
		}
	}

	public override void StopState ()
	{
		StopAllCoroutines();

		player.actionState = StateDictionary.PersonalActionState.NONE;

		// Undoes the 0.3 slow motion that Co_DelayTimeScale may have applied for a dunk.
		if(isDunk && Time.timeScale < 1 )
			Time.timeScale = 1;
		
		player.animationControl.enableShoot = false;
		baseShootTime = 0;
		buttonReleseTime = 0;
		buttonDownTime = 0;
		isFake = false;

		releseShoot = false;

		finishShootAnimation = false;

		isDunk = false;
		isAttachRing = false;

		isOnehandDunk = false;
		isSpecail = false;

		player.inPlay.isPlayingSpecialShootAni = false;
	}

	void Shoot_Relese()
	{
		// baseShootTime marks the ball's release and is the reference for both early and late
		// button timing.
		baseShootTime = Time.realtimeSinceStartup;
		
		BasketBall ball = player.ball;
		ball.rigidbody.isKinematic = false;
		ball.transform.parent = null;
		ball.state = StateDictionary.BallState.SHOOTING_BALL;
		ball.enableBlockBall = false;

		player.inPlay.isPlayingSpecialShootAni = false;

		float releseTime = 0;
		if(player.team.isUserTeam){
			//  Limit gap time to 5
			if(buttonReleseTime != 0){
				// Here the button was released before the ball, so the gap is positive. Example:
				// 0.2 s early, probability 1, ability 0.05 gives 0.15 and releseTime 1.15. With no
				// release yet, releseTime stays 0 unless a late release re-aims.
				float releaseAfterTime = baseShootTime - buttonReleseTime;
				
				// SynergyBonus_Shoot
				releaseAfterTime *= player.shootUserProbability;
				
				float reverse = 1;
				if(releaseAfterTime < 0){ 
					reverse = -1; 
				}
				
				releaseAfterTime = Mathf.Clamp(Mathf.Abs(releaseAfterTime) - player.shootUserAbility, 0, 5f) * reverse;
				
				releseTime = 1 + releaseAfterTime;
			}
		}else{
			float shootSuccessProbability = player.shootProbability;
			
			// AI shots get releseTime 1 when the roll succeeds and 0 when it fails.
			float randomPercent =  UnityEngine.Random.Range(0f, 100f);
			
			if(randomPercent <= shootSuccessProbability ){
				releseTime = 1;
			}else{
				releseTime = 0;
			}
		}

		// Special shots always use releseTime 1 and end any slow motion at release.
		if(isSpecail){
			releseTime = 1;
			Time.timeScale = 1;
		}

		// ball vel
		ball.rigidbody.velocity = Get_BallVelocity2(releseTime);

		// ball info
		ball.Set_ShootPosInfo(player.transform.position, player.team.enemyGoal.position, player);

		// sound		
		if(isDunk){
			Sound_Manager.PlaySound_Effect(SoundClipType.SoundClipType_DunkTwoHand);
		}else{
			Sound_Manager.PlaySound_Effect(SoundClipType.SoundClipType_Shooting);
		}

		// isAttachRing is tested first, so the hoop's hang animation wins over the one-hand
		// animation.
		if(isAttachRing){
			AttachRing();
		}else if(isOnehandDunk){
			Play_StandOneHandAni();
		}
		player.havingBall = false;
		player.team.LostBall();

		// The late-timing watch starts only for a user shot whose button is still held and that is
		// not a dunk.
		if(player.team.isUserTeam && buttonReleseTime == 0 && !isDunk ){
			StartCoroutine("Co_DelaydShootTiming");
		}

		// Opens the late-release window in Check_CanUserInputAction.
		releseShoot = true;

		player.inPlay.gameRule.GameRule_HalfCourtClear();
	}

	void AttachRing()
	{
		enemyGoalHoop = player.team.enemyGoal.GetComponent<GoalHoop>();
		enemyGoalHoop.Play_StandAni(player);
	}

	void Play_StandOneHandAni()
	{
		enemyGoalHoop = player.team.enemyGoal.GetComponent<GoalHoop>();
		enemyGoalHoop.Play_StandOneHandAni();
	}
	//do wait
	IEnumerator Co_DelaydShootTiming()
	{
		// Waits 0.25 s, 0.1 s past the late window. If no release was recorded, the shot is
		// labelled late.
		yield return new WaitForSeconds(allowAfterReleseTime + 0.1f);
		if(buttonReleseTime == 0){
			player.inPlay.root_InGameUI.PlayerText_SetShootTiming("Too Late");
		}
	}

	Vector3 Get_BallVelocity(float releseTime) 
	{	
		releseTime = 1;

		// Flight time in seconds: goal distance / 4, clamped to 1..2. Example: distance 6 gives
		// 1.5.
		float upSpeedRate = Mathf.Clamp(player.distanceFromEnemyGoal / 4, 1, 2);

		Vector3 addBallPos = Vector3.zero;

		Vector3 center = player.team.enemyGoal.transform.position - (ball.transform.position + addBallPos);
		// Solves displacement = v·t + ½·g·t² for v, so the ball reaches the goal after upSpeedRate
		// seconds. It reads the ball field cached by ActionState.
		Vector3 world =  (center) / upSpeedRate - Physics.gravity *upSpeedRate * 0.5f;

		return world;
	}	
	Vector3 Get_BallVelocity2(float releseTime)
	{
		// A dunk ignores timing and drives the ball straight at a point 0.05 above the goal at
		// speed 15.
		if(isDunk){
			Vector3 goal = player.team.enemyGoal.position;
			goal.y += 0.05f;
			Vector3 dunkVel = goal - ball.transform.position;

			return dunkVel.normalized * 15;
		}

		// The release value chooses an offset from ShootScope that moves the aim point off the
		// goal.
		Vector3 uncertainty = ShootScope.Get_ShootUncertaintyVector(releseTime, player);

		Vector3 startPoint = ball.transform.position;
		Vector3 endPoint = player.team.enemyGoal.position + uncertainty;
		
		Vector3 forwardDir = endPoint - startPoint;
		forwardDir.y = 0;
		

		float enemyGoalHeight = endPoint.y;
		// Peak height above the goal: distance·0.5 − 0.5, clamped to 0.5..4. Example: distance 3
		// gives 1.
		float maxPeakHeight = Mathf.Clamp( player.distanceFromEnemyGoal * 0.5f - 0.5f, 0.5f, 4f);	//ball last height from goal
			
		float peakHeight = enemyGoalHeight + maxPeakHeight;

		float forwardSpeed = forwardDir.magnitude;
		float gravity = -Physics.gravity.y;
		float h1 = peakHeight - enemyGoalHeight;
		// The ball must start below the peak; otherwise h2 is negative and Mathf.Sqrt returns NaN.
		float h2 = peakHeight - (startPoint.y);

		
		float desiredJumpVelocityY = Mathf.Sqrt(2f * gravity * h2);		//기본 높이에서 최대 높이까지 움직이는 초기 속도를 구한다.
		
		float desiredInflateTime = desiredJumpVelocityY / gravity;		//최대 높이에서 기본 높이로 내려오는 시간을 구한다.
		
		float desireDraftTime = Mathf.Sqrt(2f * h1 / gravity); 			//기본 높이에서 최대 높이로 오르는 시간을 구한다.
		
		// Example: g 9.81, start y 2, goal y 3, peak 4. Then v_y = √(2·9.81·2) ≈ 6.26, rise ≈ 0.64
		// s, fall from peak ≈ 0.45 s, total ≈ 1.09 s. A horizontal gap of 3 gives ≈ 2.75
		// horizontal speed.
		float desireTotalFlyTime = desiredInflateTime + desireDraftTime; 
			
		Vector3 velocity = forwardDir.normalized * (forwardSpeed / desireTotalFlyTime);
		velocity.y = desiredJumpVelocityY;	//피크 시점에서의 점프 속도를 적용한다.
		
		return velocity;
	}

	public override void ActionState()
	{
		// Treats the shot's start as the button press, so a quick release can still become a fake.
		buttonReleseTime = 0;
		baseShootTime = 0;
		buttonDownTime = Time.realtimeSinceStartup;

		releseShoot = false;
		finishShootAnimation = false;
		isFake = false;
		
		isDunk = false;
		isAttachRing = false;
		
		isOnehandDunk = false;

		player.actionState = StateDictionary.PersonalActionState.SHOOT;
		player.animationControl.enableShoot = false;
		
		// Cached for the velocity functions, which read this field and not the local in
		// Shoot_Relese.
		ball = player.ball;

		// Coroutines are cleared before the dunk coroutines below may start.
		StopAllCoroutines();

		isSpecail = false;

		// Special shots are chosen only from spots ShootScope accepts; otherwise the plain Shoot
		// animation plays.
		if(ShootScope.Get_EnableShootPos(player.transform.position, player.team.enemyGoal.transform.position)){
			if(player.playerPosition == StateDictionary.PlayerPosition.GUARD){
				isSpecail = PlaySpecialShoot_Guard();
			}else if(player.playerPosition == StateDictionary.PlayerPosition.FORWARD){
				isSpecail = PlaySpecialShoot_Forward();
			}else if(player.playerPosition == StateDictionary.PlayerPosition.CENTER){
				isSpecail = PlaySpecialShoot_Center();
			}
		}
		player.ball.isSpecialShoot = isSpecail;
		player.inPlay.isPlayingSpecialShootAni = isSpecail;

		
		if(!isSpecail){
			player.animationControl.Play_StateName(StateDictionary.PlayerAnimationState.Shoot);
			player.animationControl.Set_BallToDefaultBone();
		}

		// isDunk is set inside the special-shot choice above, so this must come after it.
		if(isDunk){
			StartCoroutine(Co_DelayTimeScale());
		}

		player.movingControl.LookAt(player.team.enemyGoal);
		player.movingControl.Stop();
	}

	IEnumerator Co_DelayTimeScale()
	{
		yield return new WaitForSeconds(0.2f);
		// Slow motion applies only when the camera does not start its dunk move.
		bool camMove = player.inPlay.gameViewCamera.Start_DunkMove();

		yield return new WaitForSeconds(0.1f);
		if(!camMove){
			Time.timeScale = 0.3f;
		}
	}

	bool PlaySpecialShoot_Guard()
	{
		// fadeway
		if(player.distanceFromEnemyGoal < 1.8f){
			player.animationControl.Play_StateName(StateDictionary.PlayerAnimationState.Shoot_Fadeway);
			player.animationControl.Set_BallToAnimationBone();
			UI_InGame.instance.PlayerText_SetShootSpecial("Perfect Fade Away", player.headBone, player.team.isUserTeam);
			// Only the user team reports the move to AndroidManager and counts it toward the
			// single or career daily mission.
			if(player.team.isUserTeam){
				AndroidManager.instnace.PerfectFadeAway_ToAndroid();
				if(InPlayManager.Instnace.gameMode == StateDictionary.GameModeState.SINGLE){
					Account_Manager.instance.IncreamentDailyMission(MissionType.Single_Fadeaway);
				}else{
					Account_Manager.instance.IncreamentDailyMission(MissionType.Career_Fadeaway);
				}
			}
			return true;
		}else if(player.distanceFromEnemyGoal >= 1.8f && player.distanceFromEnemyGoal <= 2.8f){
			player.animationControl.Play_StateName(StateDictionary.PlayerAnimationState.Shoot_DoubleClutch);
			player.animationControl.Set_BallToAnimationBone();
			UI_InGame.instance.PlayerText_SetShootSpecial("All-Star Clutch", player.headBone, player.team.isUserTeam);
			if(player.team.isUserTeam){
				AndroidManager.instnace.AllStarClutch_ToAndroid();
				if(InPlayManager.Instnace.gameMode == StateDictionary.GameModeState.SINGLE){
					Account_Manager.instance.IncreamentDailyMission(MissionType.Single_DoubleClutch);
				}else{
					Account_Manager.instance.IncreamentDailyMission(MissionType.Career_DoubleClutch);
				}
			}
			return true;
		}else{
			return false;
		}
	}

	bool PlaySpecialShoot_Forward()
	{
		if(player.distanceFromEnemyGoal <= 2f){
			// rand is an int 0..99: 0–32 hook (33 values), 33–50 back dunk (18), 51–82 between the
			// legs (32), 83–99 slam (17).
			int rand = UnityEngine.Random.Range(0, 100);

			if(rand < 33f){
				player.animationControl.Play_StateName(StateDictionary.PlayerAnimationState.Shoot_Hook);
				UI_InGame.instance.PlayerText_SetShootSpecial("Marvelous hook", player.headBone, player.team.isUserTeam);
				isDunk = false;
				isAttachRing = false;
				isOnehandDunk = false;
				if(player.team.isUserTeam){
					AndroidManager.instnace.MarvelousHook_ToAndroid();
					if(InPlayManager.Instnace.gameMode == StateDictionary.GameModeState.SINGLE){
						Account_Manager.instance.IncreamentDailyMission(MissionType.Single_Hookshoot);
					}else{
						Account_Manager.instance.IncreamentDailyMission(MissionType.Career_Hookshoot);
					}
				}
			}else{
				if(rand <= 50.3f){
					player.animationControl.Play_StateName(StateDictionary.PlayerAnimationState.Shoot_ForwardDunkLong);
					UI_InGame.instance.PlayerText_SetShootSpecial("BACK DUNK", player.headBone, player.team.isUserTeam);
					isAttachRing = true;
					isOnehandDunk = false;
				}else if(rand <= 82.6f){
					player.animationControl.Play_StateName(StateDictionary.PlayerAnimationState.Shoot_NewDunk2);
					UI_InGame.instance.PlayerText_SetShootSpecial("BETWEEN THE LEGS", player.headBone, player.team.isUserTeam);
					isAttachRing = false;
					isOnehandDunk = true;
				}else{
					player.animationControl.Play_StateName(StateDictionary.PlayerAnimationState.Shoot_ForwardDunk);
					UI_InGame.instance.PlayerText_SetShootSpecial("SLAM DUNK", player.headBone, player.team.isUserTeam);
					isAttachRing = true;
					isOnehandDunk = false;
				}

				isDunk = true;

				// Slides the player to 0.6 from the goal over 0.4 s.
				StartCoroutine(Co_MoveToGoal(0.6f, 0.4f));

				if(player.team.isUserTeam){
					AndroidManager.instnace.UnbelievableDunk_ToAndroid();
					if(InPlayManager.Instnace.gameMode == StateDictionary.GameModeState.SINGLE){
						Account_Manager.instance.IncreamentDailyMission(MissionType.Single_Dunk);
					}else{
						Account_Manager.instance.IncreamentDailyMission(MissionType.Career_Dunk);
					}
				}
			}

			player.animationControl.Set_BallToAnimationBone();
			return true;
		}
		return false;
	}

	bool PlaySpecialShoot_Center()
	{
		if(player.distanceFromEnemyGoal <= 2f){
			// rand 0..99: 0–25 two-hand (26 values) and 26–49 spin, both hanging on the ring.
			// 50–69 one-hand and 70–99 windmill use the one-hand hoop animation. Every center
			// special is a dunk.
			int rand = UnityEngine.Random.Range(0, 100);
			if(rand < 50){
				if(rand <= 25){
					player.animationControl.Play_StateName(StateDictionary.PlayerAnimationState.Shoot_CenterTwoHandDunk);
					UI_InGame.instance.PlayerText_SetShootSpecial("SLAM DUNK", player.headBone, player.team.isUserTeam);
				}else{
					player.animationControl.Play_StateName(StateDictionary.PlayerAnimationState.Shoot_CenterDunkLong);
					UI_InGame.instance.PlayerText_SetShootSpecial("SPIN DUNK", player.headBone, player.team.isUserTeam);
				}
				isAttachRing = true;
				isOnehandDunk = false;
				if(player.team.isUserTeam){
					AndroidManager.instnace.UnbelievableDunk_ToAndroid();
					if(InPlayManager.Instnace.gameMode == StateDictionary.GameModeState.SINGLE){
						Account_Manager.instance.IncreamentDailyMission(MissionType.Single_Dunk);
					}else{
						Account_Manager.instance.IncreamentDailyMission(MissionType.Career_Dunk);
					}
				}
			}else{
				if(rand < 70){
					player.animationControl.Play_StateName(StateDictionary.PlayerAnimationState.Shoot_CenterOneHandDunk);
					UI_InGame.instance.PlayerText_SetShootSpecial("SLAM DUNK", player.headBone, player.team.isUserTeam);
				}else{
					player.animationControl.Play_StateName(StateDictionary.PlayerAnimationState.Shoot_NewDunk1);
					UI_InGame.instance.PlayerText_SetShootSpecial("WINDMILL DUNK", player.headBone, player.team.isUserTeam);
				}
				isOnehandDunk = true;
				isAttachRing = false;
				if(player.team.isUserTeam){
					AndroidManager.instnace.MonsterDunk_ToAndroid();
					if(InPlayManager.Instnace.gameMode == StateDictionary.GameModeState.SINGLE){
						Account_Manager.instance.IncreamentDailyMission(MissionType.Single_Dunk);
					}else{
						Account_Manager.instance.IncreamentDailyMission(MissionType.Career_Dunk);
					}
				}
			}
			
			isDunk = true;
			StartCoroutine(Co_MoveToGoal(0.6f, 0.4f));
			
			player.animationControl.Set_BallToAnimationBone();
			return true;
		}
		return false;
	}

	IEnumerator Co_MoveToGoal(float wantedDis, float wantedTime)
	{
		// Works on the ground plane, and the player's y is set to 0 on every step.
		Vector3 goalPos = player.team.enemyGoal.position;
		goalPos.y = 0;
		Vector3 dir = player.transform.position - goalPos;
		dir.y = 0;
		
		float dis = dir.magnitude;
		dir.Normalize();

		// Example: starting 2 away gives disDir −1.4, so the distance shrinks linearly to 0.6.
		float disDir = wantedDis - dis;

		float curDis = dis;
		float curRate = 0;
		float speed = 1f / wantedTime;
		while(true){
			// It uses scaled deltaTime, so dunk slow motion stretches the 0.4 s slide.
			curRate = Mathf.Clamp(curRate + Time.deltaTime * speed, 0, 1);
			
			curDis = dis + disDir * curRate;

			player.transform.position = goalPos + dir * curDis;

			if(curRate >= 1){
				break;
			}else{
				yield return null;
			}
		}
	}
}
