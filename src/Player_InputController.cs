/*
 * Turns a player's on-screen input into AI requests. ChangeTo_UserInput and ChangeTo_AI switch the
 * player between user and AI control, show or hide a selection marker, and add or drop the move
 * and action handlers on UI_GameEvent. Move events become move targets clamped inside the player's
 * zone. Action buttons map to defense moves or to offense pass and shoot, and every action except
 * the booster must first be allowed by the current AI state.
 */
using UnityEngine;

public class Player_InputController : MonoBehaviour {

	public AISystem aiSystem;

	public PlayerInfo player;

	public GameObject selectedEffectPrefab;
	/// <summary>
	/// Created on the first show, then only toggled active or inactive.
	/// </summary>
	private GameObject selectedSprite;

	// 스틸 쿨타임 체크
	private float prevTryStealTime = 0f;

	void Start()
	{
	}

	public void ChangeTo_UserInput()
	{
		// Both switches do nothing until UI_GameEvent exists, because the handlers are registered
		// on it.
		if(UI_GameEvent.Instance == null) { return; }

		Show_SelectedSprite();

		player.curUserInput = true;
		aiSystem.ChangeTo_UserInput();
		// Removal comes before registration, so handlers left over from an earlier call are
		// dropped first.
		Remove_UIEventDelegate();
		Register_UIEventDelegate();

		UI_InGame.instance.PlayerText_SetSelectedPlayer(player);
	}

	public void Show_SelectedSprite()
	{
		if(selectedSprite != null) {
			selectedSprite.SetActive(true);
			return;
		} else {
			selectedSprite = Instantiate(selectedEffectPrefab) as GameObject;
			selectedSprite.transform.parent = this.transform;
			// Raised 0.02 above the player's origin and given the selected-player material taken
			// from the in-play object.
			selectedSprite.transform.localPosition = new Vector3(0f, 0.02f, 0f);
			selectedSprite.transform.localScale = Vector3.one;
			selectedSprite.transform.localEulerAngles = new Vector3(90f, 0f, 0f);
			selectedSprite.renderer.material = player.inPlay.mat_SelectedPlayer;
		}
	}

	public void DontShow_SelectedSprite()
	{
		if(selectedSprite != null) {
			selectedSprite.SetActive(false);
		}
	}

	public void ChangeTo_AI()
	{
		if(UI_GameEvent.Instance == null) { return; }

		DontShow_SelectedSprite();

		player.curUserInput = false;
		aiSystem.ChangeTo_AI();
		Remove_UIEventDelegate();
	}

	private void Remove_UIEventDelegate()
	{
		UI_GameEvent.Instance.RemoveDelegate_Move(this.UIEvent_Move);
		UI_GameEvent.Instance.RemoveDelegate_Action(this.UIEvent_Action);
	}

	private void Register_UIEventDelegate()
	{
		UI_GameEvent.Instance.RegisterDelegate_Move(this.UIEvent_Move);
		UI_GameEvent.Instance.RegisterDelegate_Action(this.UIEvent_Action);
	}


	//--------------------
	private void UIEvent_Move(Vector3 moveDir, bool pressed)
	{
		// For the user team, the direction is reversed when curUserTeamGoal is SOUTH_TEAM. This
		// happens before any other check.
		if(player.team.isUserTeam) {
			if(player.inPlay.curUserTeamGoal == StateDictionary.TeamID.SOUTH_TEAM) {
				moveDir *= -1.0f;
			}
		}

		if(aiSystem == null || aiSystem.currentState == null) { return; }
		if(!aiSystem.currentState.Check_CanUserInputAction(UIEventEnum_Action.UIGameEvent_Move)) { return; }

		// 떼는 경우 멈춤
		if(pressed == false) {
			player.movingControl.Stop();
			return;
		}

		// 누르는 경우 이동
		Vector3 leftTop = player.zoneSystem.leftTop.position;
		Vector3 rightBottom = player.zoneSystem.rightBottom.position;

		// The target is five units along the input direction, clamped into the zone's rectangle.
		// From (0,0,0) with input (1,0,0) the target is (5,0,0), which is cut to (3,0,0) if the
		// zone's right edge is at x = 3.
		Vector3 movePos = player.transform.position + moveDir * 5.0f;
		movePos.z = Mathf.Clamp(movePos.z, rightBottom.z, leftTop.z);
		movePos.x = Mathf.Clamp(movePos.x, leftTop.x, rightBottom.x);

		player.movingControl.MoveTo(movePos);
	}

	//--------------------
	private void UIEvent_Action(UIEventEnum_Action action)
	{
		// Booster presses and releases skip the AI state check, so they work in any state.
		if(action == UIEventEnum_Action.UIGameEvent_DbuttonPress) {
			player.team.BoosterOn();
			return;
		} else if(action == UIEventEnum_Action.UIGameEvent_DbuttonRelese) {
			player.team.BoosterOff();
			return;
		}
		
		if(aiSystem == null || aiSystem.currentState == null) { return; }

		if(!aiSystem.currentState.Check_CanUserInputAction(action)) { return; }

		// Any team state other than OFFENSE uses the defense mapping.
		if(player.team.actionState != StateDictionary.TeamActionState.OFFENSE) {
			if(action == UIEventEnum_Action.UIGameEvent_Abutton) {				
				DefenseAction_ChangeNearestPlayer();
			} else if(action == UIEventEnum_Action.UIGameEvent_Bbutton) {
				DefenseAction_TrySteal();
			} else if(action == UIEventEnum_Action.UIGameEvent_CbuttonPress) {
				DefenseAction_Jump();
			}
		} else if(player.team.actionState == StateDictionary.TeamActionState.OFFENSE) {
			if(action == UIEventEnum_Action.UIGameEvent_CbuttonPress) {
				OffenseAction_Shoot();
			} else if(action == UIEventEnum_Action.UIGameEvent_Abutton ||
					  action == UIEventEnum_Action.UIGameEvent_Bbutton) {
				OffenseAction_Pass(action);
			}
		}
	}

	//##########
	// 수비 액션

	private void DefenseAction_TrySteal()
	{
		// Tries within stealUserCoolTime seconds of the last accepted try are dropped. With a cool
		// time of 1, a try 0.8 seconds later is ignored, while one 1.2 seconds later is accepted
		// and restarts the timer.
		if(Time.realtimeSinceStartup - prevTryStealTime <= player.stealUserCoolTime) {
			return;
		}
		prevTryStealTime = Time.realtimeSinceStartup;
		aiSystem.ChangeAIState_ToWanted(StateDictionary.AIState.AISTATE_STEAL, true);
	}

	private void OffenseAction_Pass(UIEventEnum_Action buttonEnum)
	{
		if(!player.havingBall) { return; }

		// Both receiver slots are refilled if either one is empty.
		if(player.team.receivePlayer_A == null ||
		   player.team.receivePlayer_B == null) { player.team.Set_ReceivePlayer(); }

		// 누른 버튼에 대응되는 리시버와 르신시버 체인지
		PlayerInfo passTargetPlayer = null; 
		// The chosen receiver becomes the pass target, and the passer takes that receiver's place
		// in the same slot.
		if(buttonEnum == UIEventEnum_Action.UIGameEvent_Abutton) {
			passTargetPlayer = player.team.receivePlayer_A;
			player.team.receivePlayer_A = player;
		} else if(buttonEnum == UIEventEnum_Action.UIGameEvent_Bbutton) {
			passTargetPlayer = player.team.receivePlayer_B;
			player.team.receivePlayer_B = player;
		}

		if(passTargetPlayer != null) {
			player.team.passReceiver = passTargetPlayer;
			aiSystem.ChangeAIState_ToWanted(StateDictionary.AIState.AISTATE_PASS, true);
		}
	}

	private void OffenseAction_Shoot()
	{
		if(!player.havingBall) { return; }
		
		if(!ShootScope.Get_EnableShootPos(player.transform.position, player.team.enemyGoal.position))
		{
		}

		aiSystem.ChangeAIState_ToWanted(StateDictionary.AIState.AISTATE_SHOOT, true);
	}

	private void DefenseAction_Jump()
	{
		PlayerInfo enemyBallOwner = player.team.enemyTeam.ballOwner;

		// A jump becomes a block only against an enemy owner who holds the ball, is in the shoot
		// state and is within 2 units. Every other case tries an air grab.
		if(enemyBallOwner != null &&
		   enemyBallOwner.havingBall &&
		   enemyBallOwner.aiSystem.currentState.stateEnum == StateDictionary.AIState.AISTATE_SHOOT) {

			float dist = (player.transform.position - enemyBallOwner.transform.position).magnitude;
			if(dist <= 2.0f) {
				aiSystem.ChangeAIState_ToWanted(StateDictionary.AIState.AISTATE_BLOCK, true);
			} else {
				aiSystem.ChangeAIState_ToWanted(StateDictionary.AIState.AISTATE_TRYAIRGRAB, true);
			}

		} else {
			aiSystem.ChangeAIState_ToWanted(StateDictionary.AIState.AISTATE_TRYAIRGRAB, true);
		}
	}

	private void DefenseAction_ChangeNearestPlayer()
	{
		// Nothing happens without both candidates, before play starts, or during a jump ball.
		if(player.team.closestToTheBall == null || player.nearestTeamMate == null)
		{
			Debug.Log("DefenseAction_ChangeNearestPlayer NULL Return");
			return;
		}
		if(player.inPlay.playState == StateDictionary.PlayState.READY) { return; }
		if(player.ball.state == StateDictionary.BallState.JUMP_BALL)   { return; }

		PlayerInfo changeTargetPlayer = null;
		// Control moves to the teammate closest to the ball, or to the nearest teammate when this
		// player is already the closest.
		if(player.team.closestToTheBall != player) {
			changeTargetPlayer = player.team.closestToTheBall;
		} else {
			changeTargetPlayer = player.nearestTeamMate;
		}

		player.team.Change_UserInput(changeTargetPlayer);

		// AI -> USER로 전환하는 경우 보내준다
		StateDictionary.TeamID changedPersonTeamId = StateDictionary.TeamID.NONE;
		// The model colour only decides whether the Android call is made: red or blue lets it
		// through, and other colours do not. The call itself passes this player's teamID and the
		// new player's position.
		if(player.animationControl.modelColor == CharacterModelColor.ModelColor_Red) {
			changedPersonTeamId = StateDictionary.TeamID.SOUTH_TEAM;    
		} else if(player.animationControl.modelColor == CharacterModelColor.ModelColor_Blue) {
			changedPersonTeamId = StateDictionary.TeamID.NORTH_TEAM;
		}

		if(changedPersonTeamId != StateDictionary.TeamID.NONE) {
			AndroidManager.instnace.DefenseSwitch_ToAndroid(player.teamID, changeTargetPlayer.playerPosition);
		}
	}

}
