using UnityEngine;

public class GameLogic_ShotderbyTutorial : MonoBehaviour {

	public static GameLogic_ShotderbyTutorial instance;

	public void Init_Tutorial()
	{}

	public void ButtonDelegate_TutorialPopUp()
	{}
}
