/*
 * Tracks whether one hand of a player is touching the ball and resolves the jump-ball tip. The
 * hand finds its PlayerInfo by walking up the hierarchy and registers itself as that player's left
 * or right hand. On each physics step it compares its distance to the ball against touchRadius and
 * sets the player's touch flag. A touch on a falling jump ball records the tipping player's team
 * in GameRule, starts the game timer and frees the ball.
 */
using UnityEngine;


public class Hand : MonoBehaviour {

    public const float touchRadius = 0.8f;
    private PlayerInfo player;
    private BasketBall ball;
    public bool isLeftHand;
    public float distanceFromBall;

    void Awake() {
        Set_PlayerInfo();
    }

    void Start() {

        if(player == null) {
            Set_PlayerInfo();

            if(player == null) {
                Debug.LogError("PlayerAnimationControl : PlayerInfo is null.");
            }
        }
    }

    /// <summary>
    /// Walks from this transform toward the root and stops at the first PlayerInfo. If the root is
    /// reached without a match, player stays null; Start then tries once more and logs an error.
    /// </summary>
    void Set_PlayerInfo() {
        if(player == null) {
            Transform curPlayer = transform;
            while(player == null) {
                player = curPlayer.GetComponent<PlayerInfo>();
                if(curPlayer.parent != null) {
                    curPlayer = curPlayer.parent;
                }
                else {
                    break;
                }
            }
        }

        if(player != null) {
            if(isLeftHand) {
                player.leftHand = gameObject;
            }
            else {
                player.rightHand = gameObject;
            }
        }

    }


	void FixedUpdate () {
        // Uses Unity's object-to-bool conversion, so a missing or destroyed player skips the whole
        // step.
        if(!! player)
        {
            if(!ball)
            {
                // The first step with a player only caches the ball; distance checks begin on the
                // following step.
                ball = player.ball; // only find ball if you don't have it
            }
            else
            {
                distanceFromBall = Vector3.Distance(ball.transform.position, transform.position);
                if(distanceFromBall < touchRadius)
                {
                    if(isLeftHand) 
                        player.leftHandTouchingBall = true; 
                    else 
                        player.rightHandTouchingBall = true;

                    if(ball.state == StateDictionary.BallState.JUMP_BALL)
                    {
                        // 점볼을 하며 볼에 닿았을 경우, ... 볼에 튕겨진다.
                        if(ball.rigidbody.velocity.y < 0f)
                        {
                            player.inPlay.gameRule.Set_JumpBallTeam(player.teamID);
                            player.inPlay.enableGameTimer = true;
                            ball.state = StateDictionary.BallState.FREE;
                            // Tip velocity is twice the hand-to-ball offset minus 6.5 along the
                            // player's facing. For example, a ball 0.5 above the hand with the
                            // player facing +z gives (0,1,-6.5). Once the state is FREE, no other
                            // hand triggers this branch.
                            ball.rigidbody.velocity = (ball.transform.position - transform.position)*2f - player.transform.forward*6.5f;

                            if(player.team.isUserTeam) {
                                AndroidManager.instnace.GetTheBall_ToAndroid();
                            }
                        }
                    }
                }
                else
                {
                    if(isLeftHand) 
                        player.leftHandTouchingBall = false; 
                    else 
                        player.rightHandTouchingBall = false;
                }
            }
        }
	}
}
