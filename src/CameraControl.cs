/*
 * Positions the in-game camera. While isFollow is true, FixedUpdate eases the camera toward a
 * point on x = 0, kept distance along z from the ball: on the ball's +z side when the user's goal
 * is SOUTH_TEAM and on the −z side otherwise. Set_Trans jumps straight there and applies the
 * matching team angle. The fixed-position setters, the dunk close-up and the result swing all
 * clear isFollow first. The dunk move calls Set_Trans at its end, which turns following back on.
 */
using UnityEngine;
using System.Collections;

public class CameraControl : MonoBehaviour {
	public Transform ball;
	public float distance; // 공과 z축 차이
	public Vector3 northtAngle; // 북 팀이 보게될 시점
	public Vector3 southAngle; // 남 팀이 보게될 시점
	public InPlayManager inPlay;
	private Vector3 initPos = Vector3.zero;

	public float damp = 3f; // 1보다 크면 빠르게 추격
	private Vector3 position; // 위치
	private Quaternion rotation; // 로테이션
	private float prevDunkMoveTime;
	// 카메라의 트랜스폼 값을 계속 갱신
	// 공과의 z축을 끝까지 유지하고
	// 공의 x축에 일정하게 머무르도록
	// ball-car = distance 
	// 북팀은 그 시점에서 정북을 바라보며
	// 남팀은 그 시점에서 정남을 바라보도록 고정
	public bool isFollow = true;

	void Start(){
		initPos = transform.localPosition;

		// A zero distance is measured from the scene. For example, ball z 5 and camera z −3 give
		// 8.
		if(distance == 0) {
			distance = ball.transform.position.z - transform.position.z;
		}
		// Only stored here; the transform's rotation is first applied in Set_Trans.
		rotation = Quaternion.Euler(northtAngle);
	}
	
	void FixedUpdate(){
		if(!isFollow) return;

		position = transform.position;
		position.x = 0;
		// Example with distance 8 and ball z 2: south puts the target at z 10 and north at z −6.
		// The camera's own y is kept.
		if( inPlay.curUserTeamGoal == StateDictionary.TeamID.SOUTH_TEAM){ // 내가 남팀
			position.z = ball.transform.position.z + distance;
		}else{ // 내가 북팀
			position.z = ball.transform.position.z - distance;
		}
		// Inside FixedUpdate, Time.deltaTime is the fixed step. With damp 3 and a 0.02 step, the
		// camera closes 6% of the remaining gap each step instead of jumping.
		transform.position = Vector3.Lerp(transform.position,position,damp * Time.deltaTime);
	}

	
	/// <summary>
	/// Moves at once instead of easing, sets the rotation for the team side, and re-enables
	/// following.
	/// </summary>
	public void Set_Trans(){
		isFollow = true;
		position = transform.position;
		position.x = 0;
		if( inPlay.curUserTeamGoal == StateDictionary.TeamID.SOUTH_TEAM){ // 내가 남팀
			position.z = ball.transform.position.z + distance;
			rotation = Quaternion.Euler(southAngle);
		}else{ // 내가 북팀
			position.z = ball.transform.position.z - distance;
			rotation = Quaternion.Euler(northtAngle);
		}
		transform.position = position;
		transform.localRotation = rotation;
	}

	public void Set_TutorialCam(){
		isFollow = false;
		position = transform.position;
		position.z = 0.5291395f;
		transform.position = position;
	}
	public void Set_LobbyCam(){
		isFollow = false;
		position = transform.position;
		position.z = 10f;
		transform.position = position;
	}
	public void Set_MyTeamCam(){
		isFollow = false;
		position = transform.position;
		position.z = 11.17f;
		transform.position = position;
	}

	public bool Start_DunkMove(){
		// A dunk move starts only if none has finished yet, or if 20 real seconds have passed
		// since the last one finished. Returns whether it started.
		if(Time.realtimeSinceStartup - prevDunkMoveTime >= 20f || prevDunkMoveTime <= 0){
			StartCoroutine(Co_DunkMove (0.7f));
			return true;
		}
		return false;
	}
	public void Start_ResultMove(bool win,bool draw,int basicRewardCoin){
		// Cancels any coroutine running on this component, including a dunk move, before the
		// result swing.
		StopAllCoroutines();
		StartCoroutine(Co_ResultMove(0.5f,win,draw,basicRewardCoin));
	}

	private IEnumerator Co_ResultMove( float speed ,bool win,bool draw,int basicRewardCoin){
		isFollow = false;
		
		Vector3 moveStartPos = transform.position;
		Vector3 moveEndPos = new Vector3(7,1.5f,0);
		Vector3 lookTarget = new Vector3(0,1.5f,0);
		if(inPlay.curUserTeamGoal == StateDictionary.TeamID.NORTH_TEAM){
			// The north team mirrors the end point to x −7, so the camera ends on the other
			// sideline, still facing (0, 1.5, 0).
			moveEndPos.x *= -1;
		}
		
		float moveRate = 0;
		Quaternion toLook = Quaternion.LookRotation(lookTarget - moveEndPos);
		Quaternion fromLook = transform.rotation;
		while(true){
			if(!inPlay.isShowingExitPopUp && !inPlay.isShowingPausePopUp){
				// At speed 0.5 the swing takes about 2 seconds. Progress is held while the exit or
				// pause popup is shown.
				moveRate = Mathf.Clamp(moveRate + RealTime.deltaTime * speed,0,1);
				// Vector3.Slerp treats the points as directions from the world origin, so the
				// camera moves on an arc rather than a straight line.
				transform.position = Vector3.Slerp(moveStartPos,moveEndPos,moveRate);
				transform.rotation = Quaternion.Lerp(fromLook,toLook,moveRate);
				if(moveRate >= 1){
					moveRate = 0;
					break;
				}
			}
			yield return null;
		}
		
		inPlay.root_InGameUI.Show_Result(win,draw,basicRewardCoin);
	}
	private IEnumerator Co_DunkMove( float speed ){
		isFollow = false;
		inPlay.enableThrow = false;
		Vector3 moveStartPos = transform.position;
		Vector3 moveEndPos = ball.position;
		// The end point is on the sideline opposite the ball's x side, at height 1.5 and at the
		// ball's z at the start.
		if(moveEndPos.x<0){
			moveEndPos.x = 7;
		}else{
			moveEndPos.x = -7;
		}
		moveEndPos.y = 1.5f;

		float moveRate = 0;

		// Nothing moves until the ball rises to y 3; then game time is frozen.
		while(ball.position.y < 3 ){
			yield return null;
		}
		Time.timeScale = 0;

		Quaternion toLook = Quaternion.LookRotation(ball.transform.position - transform.position);
		Quaternion fromLook = transform.rotation;
		while(true){
			// RealTime.deltaTime drives the turn and the move while timeScale is 0. At rate 2 the
			// turn toward the ball takes about half a second.
			moveRate = Mathf.Clamp(moveRate + RealTime.deltaTime * 2,0,1);
			transform.rotation = Quaternion.Lerp(fromLook,toLook,moveRate);
			if(moveRate >= 1){
				moveRate = 0;
				break;
			}
			yield return null;
		}
		while(true){
			if(!inPlay.isShowingExitPopUp && !inPlay.isShowingPausePopUp){
				moveRate = Mathf.Clamp(moveRate + RealTime.deltaTime * speed,0,1);
				transform.position = Vector3.Slerp(moveStartPos,moveEndPos,moveRate);
				// The camera keeps facing the ball as it moves. At speed 0.7 the move takes about
				// 1.4 seconds.
				transform.forward = ball.transform.position - transform.position;
				if(moveRate >= 1){
					moveRate = 0;
					break;
				}
			}
			yield return null;
		}
		Time.timeScale = 1;

		// After time resumes, 1.5 seconds of unpaused time pass before the camera returns to its
		// start point and following resumes.
		moveRate = 0;
		while(true){
			if(!inPlay.isShowingExitPopUp && !inPlay.isShowingPausePopUp){
				moveRate += RealTime.deltaTime;
				if(moveRate >= 1.5f){
					moveRate = 0;
					break;
				}
			}
			yield return null;
		}
		Time.timeScale = 1;

		prevDunkMoveTime = Time.realtimeSinceStartup;
		transform.position = moveStartPos;
		inPlay.enableThrow = true;
		Set_Trans();
	}

	/// <summary>
	/// Restores only the local position recorded in Start; rotation and isFollow are left
	/// unchanged.
	/// </summary>
	public void GameRestart(){
		transform.localPosition = initPos;
	}
}
