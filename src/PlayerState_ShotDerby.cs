/// <summary>
/// The phases a player's turn can be in during a shot derby.
/// </summary>
public enum PlayerState_ShotDerby
{
	ShotDerby_Dribble,
	ShotDerby_Shoot,
	ShotDerby_Move,
	ShotDerby_Pass,
	ShotDerby_Result
}
