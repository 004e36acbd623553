using UnityEngine;
using System.Collections;

/// <summary>
/// Lobby panel for the shot derby. On enable it either starts a single game, opens the waiting
/// room, or just shows itself, depending on static restart flags that it clears before acting.
/// Starting loads the court scene, waits a frame, adds GameLogic_Shotderby to the object tagged
/// "Root_Court", swaps lobby and court UI for the in-game UI, and then runs the tutorial if it was
/// asked for or not yet completed, or else starts single mode.
/// </summary>
public class UI_ShotDerby : MonoBehaviour
{
	public static UI_ShotDerby instance;
	
	public GameObject black;
	public GameObject root_ShotDerbyIngame;
	public UI_WaitingRoom root_WaitingRoom;
	public GameObject root_Lobby;
	public GameObject root_Court;

	public GameObject root_AutoScale;

	void Awake()
	{
		instance = this;
	}

	void OnEnable()
	{
		UI_Account.instance.SetUI_LeagueSelect(false);

		// 경기 종료 후 다시 시작하기?
		if(GameLogic_Shotderby.isRestart == true)
		{
			// Cleared first so that the next enable does not start another game.
			GameLogic_Shotderby.isRestart = false;

			ButtonDelegate_Start();
		}
		else if(GameLogic_Shotderby.isMultiRestart == true)
		{
			GameLogic_Shotderby.isMultiRestart = false;
			black.SetActive(false);

			ButtonDelegate_Connect();
		}
		else
		{
			GameLogic_Shotderby.isShotderbyUI = false;
			black.SetActive(false);
		}

		if(Account_Manager.instance.loginedAccountType != AccountType.AccountType_GPGS)
		{

		}
	}

	public void ButtonDelegate_Start()
	{
		StartCoroutine(Co_ChangeScene(false));
	}

	IEnumerator Co_ChangeScene(bool isTutorialButton)
	{
		// BGM 정지
		Sound_Manager.Stop_BGM();

		// 씬로드 됬는지 체크
		int scene = GameLogic_Shotderby.SceneLoad_Shoyderby(false);
		
		// Gives one frame before the tagged court root is looked up.
		yield return null;
		
		GameObject root = GameObject.FindWithTag("Root_Court");
		GameLogic_Shotderby logic = root.AddComponent<GameLogic_Shotderby>();
		logic.Init_SingleMode();
		// Fences stay active only when the scene value returned is 5.
		if(scene != 5)
		{
			InPlayManager.Instnace.fence_North.SetActive(false);
			InPlayManager.Instnace.fence_South.SetActive(false);
		}

		InPlayManager.Instnace.ball.gameObject.SetActive(false);
		root_Court.SetActive(false);
		gameObject.SetActive(false);
		UI_Account.instance.gameObject.SetActive(false);

		
		
		root_ShotDerbyIngame.SetActive(true);

		// 튜터리얼 씬 로드
		if(isTutorialButton || Account_Manager.instance.gameData.tutorialComplete == false)
		{
			// The tutorial logic is added alongside GameLogic_Shotderby on the same root, not
			// instead of it.
			GameLogic_ShotderbyTutorial tutorial = root.AddComponent<GameLogic_ShotderbyTutorial>();
			tutorial.Init_Tutorial();
		}
		// 일반 모드
		else
		{
			UI_ShotDerbyIngame.instance.Init_SingleMode();
		}
	}

	public void ButtonDelegate_Connect()
	{
		root_WaitingRoom.gameObject.SetActive(true);
	}

	public void ButtonDelegate_Back()
	{
		gameObject.SetActive(false);
		root_Lobby.SetActive(true);

		UI_Account.instance.SetUI_LeagueSelect(true);
	}

	public void ButtonDelegate_Tutorial()
	{
		StartCoroutine(Co_ChangeScene(true));
	}
}
