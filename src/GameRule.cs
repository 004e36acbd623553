/*
 * Enforces basketball-style rules for a two-team match: possession changes with throw-ins, quarter
 * turnovers, a half-court violation and a 15-second shot clock. Goal hoops and per-frame team
 * logic call in from outside. Change_OffenseDeffense is the shared step that sets the throw-in
 * ball state and stops the game timer. ChangeOffenseDeffense_FromGameRule adds a ball reset,
 * repositioning and clearing of both teams on top of it for rule-caused turnovers.
 * prevOffenseTeamID carries the jump-ball winner across quarters; it is flipped at each Quater_End
 * and read by Quater_Start. The half-court check is a two-state machine held in a delegate, and
 * the shot clock is a single coroutine that restarts whenever the offense team changes.
 */
using UnityEngine;
using System.Collections;

public class GameRule : MonoBehaviour {

    public InPlayManager inPlay;

    /// <summary>
    /// Set by the jump ball through Set_JumpBallTeam and swapped at each quarter end; NONE means no
    /// jump ball has been recorded yet.
    /// </summary>
    StateDictionary.TeamID prevOffenseTeamID;


    /// <summary>
    /// Current state of the half-court check: WaitOverCenter until the ball holder crosses
    /// midcourt, then WaitReturn until a violation or a reset. It is null after a quarter end until
    /// the next check restores it.
    /// </summary>
    System.Action<Team> halfCourtViolation_Delegate;
    /// <summary>
    /// Team that crossed midcourt; WaitReturn compares it with the caller to detect a change of
    /// possession.
    /// </summary>
    StateDictionary.TeamID halfCourtViolation_TeamID;
    public bool curHalfCourtViolation;

    /// <summary>
    /// Team the running shot-clock coroutine is timing; a call for the same team leaves that
    /// coroutine running.
    /// </summary>
    Team offenseSecond_PrevTeam;
    IEnumerator offenseSecond_CoCheck;

    // 골을 넣었거나, 리바운드 수비->공격 => 전환되었을때
    public void Change_OffenseDeffense(StateDictionary.TeamID goalTeamID) {

        // goalTeamID SOUTH puts the ball into THROW_IN_SOUTH and marks every north player with
        // backCourtSign; NORTH mirrors this. Any other value logs and returns before the timer is
        // touched. Turning the game timer off stops the shot-clock loop from counting until it is
        // enabled again; Hand does this on a jump-ball touch, for example.
        Team defenseTeam = null;

        if(goalTeamID == StateDictionary.TeamID.SOUTH_TEAM) {
            inPlay.ball.state = StateDictionary.BallState.THROW_IN_SOUTH;
            defenseTeam = inPlay.north;

        } else if(goalTeamID == StateDictionary.TeamID.NORTH_TEAM) {
            inPlay.ball.state = StateDictionary.BallState.THROW_IN_NORTH;
            defenseTeam = inPlay.south;
        }

        if(defenseTeam == null) { Debug.Log("defenseTeam = NULL !!!!!!!"); return; }

        // 공격 -> 수비 전환시 3점 라인적용.
        for (int i = 0, count = defenseTeam.player.Length; i < count; ++i) {
            defenseTeam.player[i].backCourtSign = true;
        }
        inPlay.enableGameTimer = false;
    }

    public void Set_JumpBallTeam(StateDictionary.TeamID teamID) {
        prevOffenseTeamID = teamID;
    }


    public void Quater_End() {
        // Without a recorded jump ball the whole quarter end is abandoned, including the team
        // resets and the shot-clock clear.
        if (prevOffenseTeamID == StateDictionary.TeamID.NONE) { Debug.Log("prevOffenseTeamID = NONE !!!!!"); return; }

        StateDictionary.TeamID nextOffenseTeam = StateDictionary.TeamID.NONE;

        if(prevOffenseTeamID == StateDictionary.TeamID.NORTH_TEAM) {
            nextOffenseTeam = StateDictionary.TeamID.SOUTH_TEAM;
        } else if(prevOffenseTeamID == StateDictionary.TeamID.SOUTH_TEAM) {
            nextOffenseTeam = StateDictionary.TeamID.NORTH_TEAM;
        }

        // The team that did not start with the ball last quarter starts this one; for example,
        // NORTH becomes SOUTH.
        prevOffenseTeamID = nextOffenseTeam;

        inPlay.north.Quater_End();
        inPlay.south.Quater_End();

        // A null delegate makes the next half-court check start fresh in WaitOverCenter.
        halfCourtViolation_Delegate = null;
        halfCourtViolation_TeamID = StateDictionary.TeamID.NONE;

        GameRule_OffenseSecondClear();
    }

    public void Quater_Start() {

        // 쿼터가 시작할때 하프코트 위반을 제한다.
        curHalfCourtViolation = false;

        inPlay.north.Quater_Start(prevOffenseTeamID);
        inPlay.south.Quater_Start(prevOffenseTeamID);
        // Reuses the throw-in setup for the team that starts the quarter. The next line then
        // overrides the THROW_IN state, so only the backcourt marks and the disabled timer remain
        // from this call.
        Change_OffenseDeffense(prevOffenseTeamID);
        
        // 쿼터 시작시, 섭타가 공 가지고 있어도 out_of_play상태로 공유지.
        inPlay.ball.state = StateDictionary.BallState.OUT_OF_PLAY;

    }

    public void GameRule_HalfCourtViolation(Team offenseTeam) {
        
        // 공격팀이 볼을 잡고 있지 않으면 스킵
        if(offenseTeam.ballOwner == null) { return; }
        
        // Restores the first state after Quater_End set it to null. The state only advances on
        // frames where the offense holds the ball, because of the guard above.
        if(halfCourtViolation_Delegate == null) {
            halfCourtViolation_Delegate = HalfCourtViolation_WaitOverCenter;
        }
        halfCourtViolation_Delegate(offenseTeam);

    }
    

    public void GameRule_HalfCourtClear() {
        halfCourtViolation_TeamID = StateDictionary.TeamID.NONE;
        halfCourtViolation_Delegate = HalfCourtViolation_WaitOverCenter;
    }

    void HalfCourtViolation_WaitOverCenter(Team offenseTeam) {
        // The sign of point.z tells which way this team attacks. Midcourt is z = 0, so a holder
        // whose z has the same sign is in the front court; for example, attacking toward +z with
        // the holder at z = 2 records the team.
        Vector3 point = (offenseTeam.enemyGoal.position - offenseTeam.ourGoal.position);
        float yPos = offenseTeam.ballOwner.transform.position.z;

        bool isOver = false;

        // 북쪽팀
        if(point.z > 0f && yPos > 0f) {
            isOver = true;
        }

        // 남쪽팀
        else if(point.z < 0f && yPos < 0f) {
            isOver = true;
        }

        if(isOver) {
            halfCourtViolation_TeamID = offenseTeam.team;
            halfCourtViolation_Delegate = HalfCourtViolation_WaitReturn;
        }
    }

    void HalfCourtViolation_WaitReturn(Team offenseTeam) {

        // 공수가 바껴있으면 하프코트를 무효화 시킨다.
        if(halfCourtViolation_TeamID != offenseTeam.team) {
            GameRule_HalfCourtClear();
            return;
        }

        Vector3 point = (offenseTeam.enemyGoal.position - offenseTeam.ourGoal.position);
        float yPos = offenseTeam.ballOwner.transform.position.z;

        bool isHalfCourt = false;

        // 북쪽팀 | 하프코트 판정후 볼을 놓친경우 다시 반칙 허용.
        if(point.z > 0f && yPos < 0f) {
            isHalfCourt = true;
        }

        // 남쪽팀 | 하프코트 판정후 볼을 놓친경우 다시 반칙 허용.
        else if(point.z < 0f && yPos > 0f) {
            isHalfCourt = true;
        }

        // A violation turns the ball over with the special half-court placement, stops the shot
        // clock and shows a 2-second alarm. It reports to Android only for the user team, and the
        // state returns to WaitOverCenter for the next possession.
        if(isHalfCourt) {
            curHalfCourtViolation = true;
            halfCourtViolation_Delegate = HalfCourtViolation_WaitOverCenter;
            ChangeOffenseDeffense_FromGameRule(offenseTeam, true);

            GameRule_OffenseSecondClear();

            inPlay.root_InGameUI.Alaram_HalfCourtViolation(2f);

            if(offenseTeam.isUserTeam) {
                AndroidManager.instnace.HalfCourtViolation_ToAndroid();
            }
        }
    }

    public void GameRule_OffenseSecondClear() {
        offenseSecond_PrevTeam = null;
        
        if(offenseSecond_CoCheck != null) {
            StopCoroutine(offenseSecond_CoCheck);
            offenseSecond_CoCheck = null;
        }

        // Sending -1 for both teams resets the shot-clock display; the same pair of calls ends
        // every rule-caused turnover.
        inPlay.root_InGameUI.GameInfo_OffenseTime(-1, StateDictionary.TeamID.SOUTH_TEAM);
        inPlay.root_InGameUI.GameInfo_OffenseTime(-1, StateDictionary.TeamID.NORTH_TEAM);
    }
    
    // coroutine으로 체크하자.
    public void GameRule_OffenseSecond(Team offenseTeam) {

        StateDictionary.BallState ballState = inPlay.ball.state;

        // Dead-ball states neither start nor restart the clock.
        if(ballState == StateDictionary.BallState.JUMP_BALL || ballState == StateDictionary.BallState.THROW_IN_NORTH || ballState == StateDictionary.BallState.THROW_IN_SOUTH) {
            return;
        }

        // Only a change of offense team restarts the 15-second count; repeated calls for the same
        // team keep the running coroutine.
        if(offenseSecond_PrevTeam != offenseTeam) {
            // 이전의 코루틴을 클리어 한다.
            GameRule_OffenseSecondClear();

            offenseSecond_PrevTeam = offenseTeam;

            offenseSecond_CoCheck = Co_CheckOffenseTime(offenseTeam);
            StartCoroutine(offenseSecond_CoCheck);
        }
    }

    // offenseTeam의 공격 시간을 체크한다.
    // 15초가 지나면 -> 공수를 교체한다.
    IEnumerator Co_CheckOffenseTime(Team offenseTeam) {
        float offenseSecond_AccumulatedTime = 0f;
        const float OVER_TIME = 15f;

        while(true) {
            
            // Remaining whole seconds are shown on each tick, from 15 at the start down to 0. The
            // display therefore reads 0 before the turnover fires.
            int intTime = (int)(OVER_TIME - offenseSecond_AccumulatedTime);
            // Beeps on each of the last six displayed values (5 down to 0), but only while more
            // than 5 of game time remain.
            if(inPlay.remainedGameTime > 5 && intTime <= 5) {
                Sound_Manager.PlaySound_Effect(SoundClipType.SoundClipType_AlarmCount2);
            }


            inPlay.root_InGameUI.GameInfo_OffenseTime(intTime, offenseTeam.team);
            if(offenseSecond_AccumulatedTime >= OVER_TIME) {
                break;
            }

            // 1초 더해야한다.
            float oneSecondTime = 0f;

            while(true) {

                // 공격초과 카운팅은 waitforEndofframe으로 인해 쿼터 시작 후 약간의 간격이 발생한다.
                // 이 EndOfFrame을 배제한 상태에서 체크 하기 위하여, enableGameTimer로 조정하였다.
                if(inPlay.enableGameTimer) {
                    // Time counts only while the game timer is on, the team is in OFFENSE or the
                    // ball is in a pass, and no special shoot animation is playing. Otherwise the
                    // coroutine keeps yielding each frame without counting.
                    if(offenseTeam.actionState == StateDictionary.TeamActionState.OFFENSE
                        || inPlay.ball.state == StateDictionary.BallState.PASS
                        || inPlay.ball.state == StateDictionary.BallState.BOUNDPASS) {
                        if(inPlay.isPlayingSpecialShootAni == false) {
                            oneSecondTime += Time.deltaTime;
                        }
                    }
                }

                if(oneSecondTime >= 1f) { break; }
                yield return null;
            }

            // Each counted second restarts from zero, so frame time past the 1-second mark is
            // dropped rather than carried over.
            offenseSecond_AccumulatedTime += 1f;
        }

        // 공수 교체시킨다.
        ChangeOffenseDeffense_FromGameRule(offenseTeam);
        inPlay.root_InGameUI.Alaram_OverOffenseTime(2f);

        if(offenseTeam.isUserTeam) {
            AndroidManager.instnace.TimeLimit_ToAndroid();
        }

        // Clearing the team lets the next GameRule_OffenseSecond call, even for the same team,
        // start a new count.
        offenseSecond_PrevTeam = null;

    }


    // 수구 보유를 하지 못했을 때 수비 전환을 한다.
    // 하프코트가 발생했을때 수비팀이 볼을 마지막으로 침투했던 지점위치에서 볼이 들어옴.
    // @isHalfCourt는 하프코트 반칙시 돌아올 위치를 한번더 바꿔주어야 함.
    private void ChangeOffenseDeffense_FromGameRule(Team offenseTeam, bool isHalfCourt = false) {

        // The ball is dropped and unparented before it is moved. Change_OffenseDeffense then sets
        // the throw-in state for the other team.
        offenseTeam.LostBall();
        offenseTeam.actionState = StateDictionary.TeamActionState.DEFENSE;

        // 볼을 클리어한다.
        BallClear();

        Vector3 targetPos = Vector3.zero;
        // The ball is placed 1 unit above the opposing team's throw-in point; a NORTH offense
        // gives SOUTH the throw-in at southThrowIn.
        if(offenseTeam.team == StateDictionary.TeamID.NORTH_TEAM) {
            targetPos = inPlay.southThrowIn.position;
            inPlay.ball.transform.position = targetPos + Vector3.up * 1f;
            Change_OffenseDeffense(StateDictionary.TeamID.SOUTH_TEAM);
        } else if(offenseTeam.team == StateDictionary.TeamID.SOUTH_TEAM) {
            targetPos = inPlay.northThrowIn.position;
            inPlay.ball.transform.position = targetPos + Vector3.up * 1f;
            Change_OffenseDeffense(StateDictionary.TeamID.NORTH_TEAM);
        }

        // 하프코트 일 경우 특수한 경우로 간주한다.
        if(isHalfCourt) {
            // For a half-court violation the ball is moved 10.625 units from the enemy goal toward
            // the world origin, at y = 1. For example, an enemy goal at (0,0,14) gives
            // (0,1,3.375).
            Vector3 target = offenseTeam.enemyGoal.position * (-1f);
            target.y = 0f;
            target.Normalize();
            targetPos = target * 10.625f;

            targetPos += offenseTeam.enemyGoal.position;
            targetPos.y = 1f;
            inPlay.ball.transform.position = targetPos;
        }

        // 양팀을 클리어 한다.
        offenseTeam.Clear();
        offenseTeam.enemyTeam.Clear();

        offenseTeam.OffenseTimeOver();

        inPlay.root_InGameUI.GameInfo_OffenseTime(-1, StateDictionary.TeamID.SOUTH_TEAM);
        inPlay.root_InGameUI.GameInfo_OffenseTime(-1, StateDictionary.TeamID.NORTH_TEAM);
    }
    private void BallClear() {
        // Turns physics back on with zero velocity and unparents the ball, so it rests at whatever
        // position is assigned next instead of following a player.
        inPlay.ball.rigidbody.isKinematic = false;
        inPlay.ball.rigidbody.velocity = Vector3.zero;
        inPlay.ball.transform.parent = null;
    }
}
