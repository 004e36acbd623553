/*
 * Runs the shot-derby tutorial on top of GameLogic_Shotderby. Init_Tutorial caches the logic and
 * shows the guide, and confirming the need-to-succeed popup starts play. Each shot comes back
 * through Shoot_Result: a miss brings up a try-again popup, and a goal is counted until the third
 * one triggers congratulations. After congratulations comes a ready-to-challenge popup, and
 * confirming it saves completion and hands over to single mode. curPopUp tells the shared confirm
 * button which popup it is answering.
 */
using UnityEngine;

public class GameLogic_ShotderbyTutorial : MonoBehaviour
{
	//------------------------------------------------------------------------------
	// 슛더비 튜터리얼 : 시간 제한 없이 정해진 수만큼 골을 넣으면 완료
	// GameLogic_Shotderby와 같은 코트 루트에 붙는다

	public static GameLogic_ShotderbyTutorial instance;

	// UI_ShotDerbyIngame.Init_TutorialPopUp의 단계
	const int popUp_Guide				= 0;
	const int popUp_TryAgain			= 1;
	const int popUp_Congratulations		= 2;
	const int popUp_NeedToSuccess		= 3;
	const int popUp_ReadyToChallenge	= 4;

	// 완료에 필요한 골
	const int needGoalCount				= 3;

	GameLogic_Shotderby logic;

	public int goalCount;
	/// <summary>
	/// -1 means no popup awaits confirmation, so an extra confirm press falls through the switch
	/// and does nothing.
	/// </summary>
	int curPopUp = -1;

	//------------------------------------------------------------------------------
	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		// Clear the static handle only if it still points here, so a newer instance's registration
		// survives.
		if(instance == this)
		{
			instance = null;
		}
	}

	//------------------------------------------------------------------------------
	public void Init_Tutorial()
	{
		logic = GameLogic_Shotderby.instance;
		goalCount = 0;

		UI_ShotDerbyIngame.instance.Init_TutorialMode();

		// 튜터리얼 안내, 몇 골을 넣어야 하는지
		UI_ShotDerbyIngame.instance.Init_TutorialPopUp(popUp_Guide);
		// The guide popup above is not recorded in curPopUp, so the confirm button answers this
		// one.
		Show_PopUp(popUp_NeedToSuccess);
	}

	void Show_PopUp(int step)
	{
		curPopUp = step;
		UI_ShotDerbyIngame.instance.Init_TutorialPopUp(step);
	}

	//------------------------------------------------------------------------------
	// 팝업의 확인 버튼
	public void ButtonDelegate_TutorialPopUp()
	{
		// Copy and reset before the switch, because the Congratulations case calls Show_PopUp and
		// stores ReadyToChallenge as the new curPopUp.
		int step = curPopUp;
		curPopUp = -1;

		switch(step)
		{
		case popUp_NeedToSuccess:
			// 튜터리얼 시작
			UI_ShotDerbyIngame.instance.StartGame();
			logic.Start_Player();
			break;

		case popUp_TryAgain:
			// 같은 지점에서 다시
			logic.playerMe.ChangeState(PlayerState_ShotDerby.ShotDerby_Dribble);
			break;

		case popUp_Congratulations:
			Show_PopUp(popUp_ReadyToChallenge);
			break;

		case popUp_ReadyToChallenge:
			Finish_Tutorial();
			break;
		}
	}

	//------------------------------------------------------------------------------
	// 공의 결과 : GameLogic_Shotderby에서 넘겨준다
	public void Shoot_Result(ShotderbyGoalType goalType)
	{
		// A miss or oops leaves goalCount unchanged and keeps the shooting spot.
		if(goalType == ShotderbyGoalType.GoalType_Miss || goalType == ShotderbyGoalType.GoalType_Oops)
		{
			UI_ShotDerbyIngame.instance.Set_GoalTypeText(goalType, false);
			Show_PopUp(popUp_TryAgain);
			return;
		}

		goalCount++;

		Sound_Manager.PlaySound_Effect(SoundClipType.SoundClipType_ShottingOk);
		UI_ShotDerbyIngame.instance.GoalSuccess_Single(goalType, goalCount, false);

		// Example: the goals bring goalCount to 1, 2 and then 3; only the third reaches
		// needGoalCount and ends the shooting.
		if(goalCount >= needGoalCount)
		{
			Show_PopUp(popUp_Congratulations);
		}
		else
		{
			// 다음 슈팅 지점
			logic.Move_NextShootPos();
		}
	}

	//------------------------------------------------------------------------------
	// 완료 저장 후 싱글모드 아이템 선택으로
	void Finish_Tutorial()
	{
		Account_Manager.instance.gameData.tutorialComplete = true;
		Account_Manager.instance.SaveGameData();

		// Cleared before Destroy, so code reading instance sees the tutorial as over at once
		// rather than at the end of the frame.
		instance = null;

		UI_ShotDerbyIngame.instance.root_Tutorial.SetActive(false);

		logic.Init_SingleMode();
		UI_ShotDerbyIngame.instance.Init_SingleMode();

		// Removes only this component, so GameLogic_Shotderby on the same root keeps running in
		// single mode.
		Destroy(this);
	}
}
