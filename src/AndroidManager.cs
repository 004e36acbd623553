/*
 * Each _ToAndroid method calls, through Send, the activity method with the same name minus the
 * suffix. The pause call comes the other way and opens the pause popup only during play.
 */
using UnityEngine;

// 안드로이드 액티비티로 경기 이벤트(해설) 전달, 액티비티에서 오는 일시정지 처리
public class AndroidManager : MonoBehaviour
{
	public static AndroidManager instnace;
	private AndroidJavaObject activity;

	void Awake()
	{
		instnace = this;
		// The last Awake sets instnace; the activity is Unity's current Android activity, fetched
		// once.
		activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
	}

	void Send(string eventName, params object[] args)
	{
		// Without an activity, events are dropped silently.
		if(activity != null) {
			activity.Call(eventName, args);
		}
	}

	public void StartText_ToAndroid()			{ Send("StartText"); }
	public void QuaterStartText_ToAndroid()		{ Send("QuaterStartText"); }
	public void QuaterEndText_ToAndroid()		{ Send("QuaterEndText"); }
	public void TimeLimit_ToAndroid()			{ Send("TimeLimit"); }
	public void HalfCourtViolation_ToAndroid()	{ Send("HalfCourtViolation"); }
	public void GetTheBall_ToAndroid()			{ Send("GetTheBall"); }
	public void Block_ToAndroid()				{ Send("Block"); }
	public void Shoot2Point_ToAndroid()			{ Send("Shoot2Point"); }
	public void Shoot3Point_ToAndroid()			{ Send("Shoot3Point"); }
	public void MonsterDunk_ToAndroid()			{ Send("MonsterDunk"); }
	public void UnbelievableDunk_ToAndroid()	{ Send("UnbelievableDunk"); }
	public void MarvelousHook_ToAndroid()		{ Send("MarvelousHook"); }
	public void PerfectFadeAway_ToAndroid()		{ Send("PerfectFadeAway"); }
	public void AllStarClutch_ToAndroid()		{ Send("AllStarClutch"); }
	public void OffenseFromDefense_ToAndroid()	{ Send("OffenseFromDefense"); }
	public void DefenseFromOffense_ToAndroid()	{ Send("DefenseFromOffense"); }

	public void DefenseSwitch_ToAndroid(StateDictionary.TeamID teamID, StateDictionary.PlayerPosition position)
	{
		// Enum values are sent as their names, so the Java side receives two strings.
		Send("DefenseSwitch", teamID.ToString(), position.ToString());
	}

	// 안드로이드 액티비티의 일시정지 버튼
	public void ButtonPause_FromAndroid()
	{
		// Ignored outside play or while the pause popup is already shown, so repeated presses do
		// not reopen it.
		if(InPlayManager.Instnace.playState == StateDictionary.PlayState.PLAY && !InPlayManager.Instnace.isShowingPausePopUp) {
			UI_InGame.instance.ButtonDelegate_Pause();
		}
	}
}
