/*
 * Detects made baskets on one side's hoop during normal play and plays the net, ring and goal
 * effects. When a downward-moving ball enters the trigger, the shot's points are added to this
 * hoop's running total. The total is pushed to InPlayManager, and possession is handed over
 * through GameRule. While a shooter-derby game instance exists, scoring here is skipped and only
 * the ring and effect methods are used. Dunks attach the player to the ring bone for a fixed time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GoalHoop : MonoBehaviour {

    public InPlayManager inPlay;
    public BasketBall ball;
    public StateDictionary.TeamID team;
    /// <summary>
    /// Cumulative points for team; Update_Score receives this running total, not the points of the
    /// single shot.
    /// </summary>
    public int score;

    public GameObject effect_Goal;
    public GameObject effect_ComboGoal;
    public GameObject effect_ComboRing;

    public Animation standAni;
    public GameObject pNet;
    public GameObject rNet;

    public Animation aNet;

    // 덩크의 경우 링을 잡아주자.
    public Transform playerBone;
    public bool isPlayingStandAni;



    void OnTriggerEnter(Collider other) {

        // 슈터더비 슛팅게임(RootScene_GameLogic)을 실행중이면 스킵하자. IndunShotGameManager.cs에서 처리함.
        if(GameLogic_Shotderby.instance != null) { return; }
        
        if(other.gameObject == ball.gameObject)
        {
            // Only a falling ball counts, so a ball passing up through the trigger from below
            // scores nothing.
            if(ball.rigidbody.velocity.y < 0f)
            {
                if(team == StateDictionary.TeamID.SOUTH_TEAM || team == StateDictionary.TeamID.NORTH_TEAM)
                {
                    if(ball.isSpecialShoot) {
                        // Special shots get an extra effect that is parented to the hoop and
                        // destroyed after 2 seconds.
                        GameObject temp = Instantiate(effect_Goal, transform.position, Quaternion.identity) as GameObject;
                        temp.transform.parent = transform;
                        Destroy(temp, 2f);
                    }

                    aNet.Play();
                    score += ball.Get_ShootScore();

                    // 공을 튕게만든다.
                    ball.Proccess_ShootSuccess();
                    
                    inPlay.Update_Score(team, score);

                    // 수비팀으로 교체.
                    inPlay.gameRule.Change_OffenseDeffense(team);

                    // 오펜스세컨드를 클리어한다.
                    inPlay.gameRule.GameRule_OffenseSecondClear();
                    
                }
            }
        }


    }

    void SendMessage_ShotderbyComoboGoalSuccess()
    {

        // Combo goals pair the combo effect with the hard ring animation; plain goals below use
        // the soft one.
        GameObject temp = Instantiate(effect_ComboGoal, transform.position, Quaternion.identity) as GameObject;
        temp.transform.parent = transform;
        temp.transform.localPosition = Vector3.zero;
        Destroy(temp, 2f);

        aNet.Play();

        Play_RingHardAni();
    }

    void SendMessage_ShotderbyGoalSuccess()
    {

        GameObject temp = Instantiate(effect_Goal, transform.position, Quaternion.identity) as GameObject;
        temp.transform.parent = transform;
        Destroy(temp, 2f);

        aNet.Play();

        Play_RingSoftAni();
    }

    public void ShotderbyCollisionRing()
    {
        Play_RingSoftAni();
    }

    // 덩크 타입 -> 덩크, 그 외로 나누어져 있다.
    public void Play_StandAni(PlayerInfo player) {
        StartCoroutine(Co_PlayStandAni(player));
    }

    public void Play_StandOneHandAni() {
        standAni.Play("Ring_OneHand");
    }
    public void Play_RingHardAni() {
        standAni.Play("Ring_Hard");
    }
    public void Play_RingSoftAni() {
        standAni.Play("Ring_Soft");
    }

    IEnumerator Co_PlayStandAni(PlayerInfo player) {

        standAni.Play("Ring_Dunk");
        isPlayingStandAni = true;

        // 링 본에 붙여준다.
        player.animationControl.transform.parent = playerBone;
        player.animationControl.isAttchedRing = true;

        yield return new WaitForSeconds(1.7f);

        // 각도 조정값 리셋.
        player.animationControl.Detach_Ring();
        
        isPlayingStandAni = false;
    }


}
