/// <summary>
/// Virtual pad events: movement, A and B taps, and C and D press and release.
/// </summary>
public enum UIEventEnum_Action
{
	UIGameEvent_Move,
	UIGameEvent_Abutton,
	UIGameEvent_Bbutton,
	UIGameEvent_CbuttonPress,
	UIGameEvent_CbuttonRelese,
	UIGameEvent_DbuttonPress,
	UIGameEvent_DbuttonRelese
}
