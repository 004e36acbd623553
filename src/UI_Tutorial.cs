using UnityEngine;

// how to play screen over the court ( players placed by InPlayManager.Tutorial_SetPlayerPosition )
public class UI_Tutorial : MonoBehaviour {

	// where it was opened from : 0 lobby, 1 league select
	public static int prevUI = 0;

	public GameObject root_Lobby;
	public GameObject root_LeagueSelect;

	#region Button

	public void ButtonDelegate_Back()
	{
		this.gameObject.SetActive( false );

		// back to the lobby look
		InPlayManager.Instnace.GameStart_SetPlayerPosition();
		InPlayManager.Instnace.gameViewCamera.Set_LobbyCam();

		if( prevUI == 1 )
		{
			root_LeagueSelect.SetActive( true );
		}
		else
		{
			root_Lobby.SetActive( true );
		}
		prevUI = 0;
	}

	#endregion
}
