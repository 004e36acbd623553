/// <summary>
/// Kinds of result for a shot derby attempt, including clean, bank and miss.
/// </summary>
public enum ShotderbyGoalType
{
	GoalType_Clean,
	GoalType_Bank,
	GoalType_Oops,
	GoalType_Miss,
	GoalType_Nice
}
