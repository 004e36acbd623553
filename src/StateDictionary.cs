/*
 * Holds the enums shared by game logic and UI: AI states, ball ownership, teams, play phases,
 * Animator state names, grab and movement modes, game modes, leagues, difficulty and player
 * models. Several of them are used by their integer values.
 */
namespace StateDictionary
{
	public enum AIState
	{
		AISTATE_BACKCOURT,
		AISTATE_BLOCK,
		AISTATE_CHASETHEBALL,
		AISTATE_DRIBBLE,
		AISTATE_DRIBBLEDAMAGED,
		AISTATE_GRABTHEBALL,
		AISTATE_MANMARKING,
		AISTATE_ROAMING,
		AISTATE_SHOOT,
		AISTATE_STEAL,
		AISTATE_PASS,
		AISTATE_RECEIVE,
		AISTATE_TRYAIRGRAB
	}

	public enum BallState
	{
		FREE,
		JUMP_BALL,
		/// <summary>
		/// Possession is recorded by team, not by player.
		/// </summary>
		BELONG_TO_NORTH,
		BELONG_TO_SOUTH,
		PASS,
		BOUNDPASS,
		SHOOTING_BALL,
		THROW_IN_NORTH,
		THROW_IN_SOUTH,
		OUT_OF_PLAY
	}

	// order matters: ((int)myTeamID - 1) * 3 indexes the skill-up cards
	public enum TeamID
	{
		/// <summary>
		/// NONE takes 0, so NORTH_TEAM=1 and SOUTH_TEAM=2; the card offset works out to (1-1)*3=0
		/// and (2-1)*3=3.
		/// </summary>
		NONE,
		NORTH_TEAM,
		SOUTH_TEAM
	}

	public enum PlayState
	{
		LOADING,
		READY,
		JUMP_BALL,
		PLAY,
		ERROR
	}

	// names are the Animator state names ("Base." + name)
	public enum PlayerAnimationState
	{
		None,
		/// <summary>
		/// An alias with the same value, 0, as None.
		/// </summary>
		PlayerAnimationState_None = None,
		Idle,
		Run,
		Marking,
		Jump,
		Steal,
		Receive,
		LiftUpBall,
		Dribble_Idle,
		Dribble_Run,
		Dribble_RunCheck,
		Dribble_Damaged,
		Shoot,
		Shoot_Fake,
		Shoot_Fadeway,
		Shoot_DoubleClutch,
		Shoot_Hook,
		Shoot_ForwardDunk,
		Shoot_ForwardDunkLong,
		Shoot_CenterTwoHandDunk,
		Shoot_CenterOneHandDunk,
		Shoot_CenterDunkLong,
		Shoot_NewDunk1,
		Shoot_NewDunk2,
		Fever_Shoot,
		Pass,
		Rebound
	}

	public enum PersonalActionState
	{
		NONE,
		SHOOT
	}

	public enum BallGrabState
	{
		NONE,
		AIR_CATCH,
		LIFT_UP,
		DIRECT_RECEIVE
	}

	public enum MovingState
	{
		TO_ENEMY_GOAL,
		TO_OPEN_SPACE,
		TO_RECEIVING_BALL
	}

	public enum TeamActionState
	{
		DEFENSE,
		OFFENSE
	}

	// order matters: (int) indexes the special illustrations (colour * 3 + position)
	public enum PlayerPosition
	{
		GUARD,
		FORWARD,
		CENTER
	}

	public enum GameModeState
	{
		NONE,
		SINGLE,
		CAREER
	}

	// order matters: leagues are compared with < and > and advanced with + 1
	public enum LeagueType
	{
		/// <summary>
		/// None=0, Village=1, Downtown=2 and Championship=3. Career rounds start at (league-1)*5+1,
		/// which gives 1, 6 and 11.
		/// </summary>
		LeagueType_None,
		LeagueType_Village,
		LeagueType_Downtown,
		LeagueType_Championship
	}

	public enum DifficultMode
	{
		/// <summary>
		/// Chosen in single-mode team select and shown as its ToString name.
		/// </summary>
		Easy,
		Normal,
		Hard
	}

	public enum PlayerModelType
	{
		/// <summary>
		/// Models come in colour groups of three in Guard, Forward, Center order, the same order as
		/// PlayerPosition, so colour*3+position picks that colour's model for that position.
		/// </summary>
		PlayerModel_RedGuard,
		PlayerModel_RedForward,
		PlayerModel_RedCenter,
		PlayerModel_BlueGuard,
		PlayerModel_BlueForward,
		PlayerModel_BlueCenter,
		PlayerModel_GreenGuard,
		PlayerModel_GreenForward,
		PlayerModel_GreenCenter,
		PlayerModel_OrangeGuard,
		PlayerModel_OrangeForward,
		PlayerModel_OrangeCenter,
		PlayerModel_PurpleGuard,
		PlayerModel_PurpleForward,
		PlayerModel_PurpleCenter,
		PlayerModel_BlackGuard,
		PlayerModel_BlackForward,
		PlayerModel_BlackCenter
	}
}
