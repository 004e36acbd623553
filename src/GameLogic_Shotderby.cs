using UnityEngine;
using System.Collections;

public class GameLogic_Shotderby : MonoBehaviour {

	public static GameLogic_Shotderby instance;

	public static bool isRestart;
	public static bool isMultiRestart;
	public static bool isShotderbyUI;

	public GoalHoop goal;
	public Player_ShotDerby playerMe;
	public Vector3[] shootPosArray;

	public float remainTime;
	public bool isFeverMode;

	public bool useItemPoint;
	public bool useItemTime;
	public bool useItemMiss;
	public bool useItemClean;

	public static int SceneLoad_Shoyderby(bool isMulti)
	{
		return 0;
	}

	public void Init_SingleMode()
	{}

	public void Start_SingleMode()
	{}

	public void CameraRotate()
	{}

	public void StopCamTween()
	{}

	public void Result_Restart()
	{}

	public void Result_Mode()
	{}

	public void Result_Lobby()
	{}

	public void Result_MultiRestart()
	{}
}
