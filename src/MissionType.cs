/// <summary>
/// Mission kinds: the same seven goals, once for single mode and once for career.
/// </summary>
public enum MissionType
{
	Single_playGame,
	Single_Dunk,
	Single_3Point,
	Single_Block,
	Single_Fadeaway,
	Single_DoubleClutch,
	Single_Hookshoot,
	Career_playGame,
	Career_Dunk,
	Career_3Point,
	Career_Block,
	Career_Fadeaway,
	Career_DoubleClutch,
	Career_Hookshoot
}
