/*
 * Switches the ball between being held and flying under physics. While a lifting player is set and
 * the ball was slow, each physics step pins it midway between that player's hands. Otherwise it
 * predicts where a flying ball will land and places a marker there. Collisions damp velocity by
 * the tag that was hit and move the state from shooting or passing to free. LateUpdate turns the
 * pass and shoot particles on or off to match the state. Set_ShootPosInfo stores the shooter,
 * points and text that Proccess_ShootSuccess later reads and then clears.
 */
using UnityEngine;

public class BasketBall : MonoBehaviour {
	public InPlayManager inPlay;

	public StateDictionary.BallState state;
	
	public Vector3 size;
	
	public Vector3 landingPosition;
	public Vector3 groundPosition;
	public Vector3 groundVelocity;

	float startTime = 0.0f;
	
	GameObject landingDebugObj;

	public float centerOffset;

	public PlayerInfo actionPlayer;


	public ParticleSystem effect_Pass;
	public ParticleSystem effect_Shoot;

	public GameObject landingSprite;

	/// <summary>
	/// True while the ball is pinned to actionPlayer's hands; set by Set_LiftActionPlayer and
	/// cleared by Invoke_ClearActionPlayer.
	/// </summary>
	bool isGoHand = false;

	public bool enableBlockBall = false;

	PlayerInfo shooter = null;

	public bool isSpecialShoot = false;

	/// <summary>
	/// 2 or 3 from the last Set_ShootPosInfo, back to 0 after a processed success.
	/// </summary>
	int goalScore = 0;

	string specialText = string.Empty;

	void Awake()
	{

	}
	
	// Use this for initialization
	void Start () {
		// World radius using the x scale only, so a scale of 0.5 and a radius of 0.5 give 0.25;
		// the cast throws if the collider is not a SphereCollider.
		centerOffset = transform.localScale.x * ((SphereCollider) collider).radius;
	}

	public void Set_LiftActionPlayer(PlayerInfo player)
	{
		actionPlayer = player;
		// Only a nearly still ball (speed up to 2) snaps to the hands and turns kinematic; a
		// faster one keeps flying, though the player is still recorded for 0.7 seconds.
		if(rigidbody.velocity.magnitude <= 2f)
		{
			isGoHand = true;
			rigidbody.isKinematic = true;
		}

		Invoke("Invoke_ClearActionPlayer", 0.7f);
	}

	public void Set_ActionPlayer(PlayerInfo player)
	{
		actionPlayer = player;
		Invoke("Invoke_ClearActionPlayer", 0.5f);
	}

	public void Invoke_ClearActionPlayer()
	{
		actionPlayer = null;
		isGoHand = false;
		if(inPlay.ballOwner == null)
		{
			rigidbody.isKinematic = false;

		}
		// CancelInvoke with no arguments cancels every pending Invoke on this component, so
		// whichever timer fires first also drops the other one.
		CancelInvoke();
	}


	void FixedUpdate ()
	{
		// Ball을 잡았다.
		if(actionPlayer != null && isGoHand)
		{
			Vector3 rPos = actionPlayer.rightHand.transform.position;
			Vector3 lPos = actionPlayer.leftHand.transform.position;
			// Same as the average of the two hand positions.
			Vector3 middlePoint = rPos + ((lPos - rPos) * 0.5f);

			transform.position = middlePoint;

			if(landingSprite != null)
			{
				landingSprite.SetActive(false);
			}
			// Returning here skips landing prediction while the ball is held.
			return;
		}

		if(!rigidbody.isKinematic)
		{
			groundPosition = transform.position;
			groundPosition.y = 0;
			groundVelocity = rigidbody.velocity;
			groundVelocity.y = 0;

			// Above 0.5 height the landing point comes from the trajectory; closer to the floor,
			// the point straight below the ball is used.
			if(transform.position.y > .5f)
			{
				CalculateLandingPosition();
			}
			else
			{
				landingPosition = this.transform.position;
				landingPosition.y = 0;
			}
			
			// Raised 0.03 so the marker sits just above the floor.
			Check_LandingdSprite(landingPosition + new Vector3(0f, 0.03f, 0f));
		}
		else
		{
			if(landingSprite != null)
			{
				landingSprite.SetActive(false);
			}
		}
	}

	public void Check_LandingdSprite(Vector3 pos)
	{
		if(landingSprite == null)
			return;

		// The marker shows for a free ball, or for a shot only once it is falling at or below
		// height 2.7, and only on the field.
		if((state == StateDictionary.BallState.SHOOTING_BALL && transform.position.y <= 2.7f && rigidbody.velocity.y < 0) || state == StateDictionary.BallState.FREE)
		{
			if(inPlay.zoneSystem.IsOnField(pos))
			{
				landingSprite.transform.position = pos;
				landingSprite.SetActive(true);
			}
			else
			{
				landingSprite.SetActive(false);
			}
		}
		else
		{
			landingSprite.SetActive(false);
		}
	}

	void CalculateLandingPosition()
	{
		// Solves c + b·t + a·t² = 0 for the time to reach y = 0. With gravity -9.81, height 4.905
		// and no vertical speed: a = -4.905, det = 96.24, and t = (0 - 9.81) / -9.81 = 1 second.
		float a = 0.5f * Physics.gravity.y;
		
		float b = rigidbody.velocity.y;
		float c = transform.position.y;
		
		float det = (b * b) - (4 * a * c);
		
		
		// 2차 방정식의 해가 있는 경우
		if(det >= 0.0f)
		{
			// Because a is negative, the minus root gives the later, downward crossing.
			float t = (-b - Mathf.Sqrt(det)) / (2 * a);
			
			if(t < 0)
			{
				Debug.LogError(" t = " + t);
			}

			Vector3 direction = rigidbody.velocity;
			direction.y = 0;
			// Moves along the horizontal velocity only, for t seconds, with no drag.
			landingPosition = (direction * t) + transform.position;
			landingPosition.y = 0;				
		}
		else
		{
			Debug.LogError(" det = " + det);
			landingPosition = transform.position;
			landingPosition.y = 0;
		}

		if(inPlay.showDebugMode)
		{
			// The debug sphere is created once, and its collider is removed so the ball cannot hit
			// it.
			if(!landingDebugObj)
			{
				landingDebugObj = GameObject.CreatePrimitive(PrimitiveType.Sphere);
				landingDebugObj.transform.localScale = transform.lossyScale;
				Destroy(landingDebugObj.collider);
			}
			landingDebugObj.transform.position = landingPosition;
		}

	}


	void OnCollisionEnter(Collision collision)
	{
		// Speed is read once, and every threshold below uses that value.
		float vel = rigidbody.velocity.magnitude;

		if(collision.collider.CompareTag("Goal"))
		{
			inPlay.gameRule.GameRule_OffenseSecondClear();

			if(state == StateDictionary.BallState.SHOOTING_BALL)
			{
				Sound_Manager.PlaySound_Effect(SoundClipType.SoundClipType_ShottingBounce);
			}

			// A hit on the goal at speed 20 drops to 10, at speed 10 drops to 7, and below 7 is
			// left unchanged.
			if(vel >= 15f)
			{
				rigidbody.velocity *= 0.5f;
			}
			else if(vel >= 7f)
			{
				rigidbody.velocity *= 0.7f;
			}
		}

		// A shot becomes free on its first contact of any kind, including the goal.
		// enableBlockBall ends up true only when that contact was Player-tagged.
		if(state == StateDictionary.BallState.SHOOTING_BALL)
		{
			state = StateDictionary.BallState.FREE;
			if(collision.collider.CompareTag("Floor") && vel < 15)
			{
				rigidbody.velocity *= 0.7f;
			}
			else if(collision.collider.CompareTag("Floor") && vel >= 15)
			{
				rigidbody.velocity *= 0.3f;
			}
			else if(collision.collider.CompareTag("Wall") && vel < 15)
			{
				rigidbody.velocity *= 0.7f;
			}
			else if(collision.collider.CompareTag("Wall") && vel >= 15)
			{
				rigidbody.velocity *= 0.3f;
			}

			if(collision.collider.CompareTag("Player"))
			{
				enableBlockBall = true;
			}
			else
			{
				enableBlockBall = false;
			}

		}
		else if(state == StateDictionary.BallState.PASS || state == StateDictionary.BallState.BOUNDPASS)
		{
			if(collision.collider.CompareTag("Wall"))
			{
				if(state == StateDictionary.BallState.PASS || state == StateDictionary.BallState.BOUNDPASS)
				{
					state = StateDictionary.BallState.FREE;
					inPlay.UnCheck_Receiver();
					return;					
				}
			}

			// In a bounce pass, the first floor contact turns BOUNDPASS into PASS and returns. A
			// later floor contact, now in PASS, frees the ball and clears the receiver.
			if(collision.collider.CompareTag("Floor"))
			{
				if(state == StateDictionary.BallState.PASS)
				{
					state = StateDictionary.BallState.FREE;
					inPlay.UnCheck_Receiver();
				}
				else if(state == StateDictionary.BallState.BOUNDPASS)
				{
					state = StateDictionary.BallState.PASS;
					return;
				}
			}
		}
		else
		{
			if(collision.collider.CompareTag("Floor"))
			{
				// 스로인
				if(state == StateDictionary.BallState.THROW_IN_NORTH || state == StateDictionary.BallState.THROW_IN_SOUTH)
				{
					// For a throw-in, horizontal speed is zeroed so the ball bounces straight up,
					// and the vertical part is damped by the usual split at speed 15.
					Vector3 nowVel = rigidbody.velocity;
					nowVel.x = nowVel.z = 0f;
					if(vel < 15f)
					{
						nowVel.y *= 0.7f;
					}
					else if(vel >= 15f)
					{
						nowVel.y *= 0.3f;
					}

					rigidbody.velocity = nowVel;
				}
				else
				{
					if(vel < 15)
					{
						rigidbody.velocity *= 0.7f;
					}
					else if(vel >= 15)
					{
						rigidbody.velocity *= 0.3f;
					}					
				}
			}
		}
	}

	/// <summary>
	/// Releases the ball from any parent with physics on and no motion.
	/// </summary>
	public void Set_QuaterEnd()
	{
		rigidbody.isKinematic = false;
		rigidbody.velocity = Vector3.zero;
		transform.parent = null;
		state = StateDictionary.BallState.FREE;
	}

	public void Set_GameFinish()
	{
		// Freezes the ball kinematic at height 0.12 above its current ground point.
		rigidbody.isKinematic = true;
		transform.parent = null;
		Vector3 pos = transform.position;
		pos.y = 0.12f;
		transform.position = pos;
	}

	void LateUpdate()
	{
		BallEffect();
	}

	void BallEffect()
	{
		// The activeSelf checks start each effect only on entering its state, so Play is not
		// restarted every frame; Clear drops leftover particles.
		if(state == StateDictionary.BallState.PASS || state == StateDictionary.BallState.BOUNDPASS)
		{
			if(!effect_Pass.gameObject.activeSelf)
			{
				effect_Pass.gameObject.SetActive(true);
				effect_Pass.Clear();
				effect_Pass.Play();

			}
		}
		else
		{
			if(effect_Pass.gameObject.activeSelf)
			{
				effect_Pass.Stop();
				effect_Pass.Clear();
				effect_Pass.gameObject.SetActive(false);
			}
		}

		if(state == StateDictionary.BallState.SHOOTING_BALL)
		{
			if(!effect_Shoot.gameObject.activeSelf)
			{
				effect_Shoot.gameObject.SetActive(true);
				effect_Shoot.Clear();
				effect_Shoot.Play();

			}
		}
		else
		{
			if(effect_Shoot.gameObject.activeSelf)
			{
				effect_Shoot.Stop();
				effect_Shoot.Clear();
				effect_Shoot.gameObject.SetActive(false);
			}
		}
	}

	public void Set_ShootPosInfo(Vector3 shootPos, Vector3 goalPos, PlayerInfo shooter, string specialText = "")
	{
		// Vector3 is a struct, so zeroing y here leaves the caller's vectors untouched and
		// measures horizontal distance only.
		shootPos.y = goalPos.y = 0;
		
		float diff = Vector3.Distance(shootPos, goalPos);
		
		// Up to 6.75 counts as 2 points and anything farther as 3, so 6.75 gives 2 and 7 gives 3.
		if(diff <= 6.75f ) 
		{
			goalScore = 2;
		}
		else
		{
			goalScore = 3;
		}

		this.shooter = shooter;
		
		this.specialText = specialText;
	}

	public void Proccess_ShootSuccess()
	{
		if(string.IsNullOrEmpty(specialText))
		{
			// The default text reads like "3 Points".
			specialText = goalScore.ToString() + " Points";
		}

		// With no shooter the method returns here, and the stored values are not reset.
		if(shooter == null)
			return;

		// Only user-team shots reach the Android calls, and only 3-pointers count toward the daily
		// mission chosen by game mode.
		if(shooter.team.isUserTeam)
		{
			if(goalScore == 2)
			{
				AndroidManager.instnace.Shoot2Point_ToAndroid();
			}
			else if(goalScore == 3)
			{
				AndroidManager.instnace.Shoot3Point_ToAndroid();

				if(inPlay.gameMode == StateDictionary.GameModeState.SINGLE)
				{
					Account_Manager.instance.IncreamentDailyMission(MissionType.Single_3Point);
				}
				else
				{
					Account_Manager.instance.IncreamentDailyMission(MissionType.Career_3Point);					
				}
			}
		}
		if(state == StateDictionary.BallState.SHOOTING_BALL)
		{
			Sound_Manager.PlaySound_Effect(SoundClipType.SoundClipType_ShottingOk);
		}
		if(isSpecialShoot)
		{
			Sound_Manager.PlaySound_Effect(SoundClipType.SoundClipType_Cheer2);

			if(shooter.team.isUserTeam)
			{
				inPlay.root_InGameUI.Show_SpecialIllust(shooter);
			}
		}
		else
		{
			Sound_Manager.PlaySound_Effect(SoundClipType.SoundClipType_Cheer1);
		}


		inPlay.root_InGameUI.PlayerText_SetShootSuccess(shooter.team, specialText);

		// Resetting here makes Get_ShootScore return 0 until the next Set_ShootPosInfo.
		shooter = null;
		specialText = string.Empty;
		goalScore = 0;
		isSpecialShoot = false;
	}

	public int Get_ShootScore()
	{
		return goalScore;
	}

	public void GameRestart()
	{
		// Reparents the ball under the play manager and places it still at the center for a jump
		// ball.
		transform.parent = inPlay.transform;
		state = StateDictionary.BallState.JUMP_BALL;
		rigidbody.isKinematic = false;
		rigidbody.useGravity = true;
		rigidbody.angularVelocity = Vector3.zero;
		rigidbody.velocity = Vector3.zero;
		transform.position = new Vector3(0f, 0.2583311f, 0f);
	}








}
