/*
 * Waits half a second after Start, then loads the "2. Game" scene.
 */
using UnityEngine;

public class UI_Logo : MonoBehaviour {

	

	void Start () 
	{
		Invoke( "Invoke_Delay" , 0.5f );
	}

	void Invoke_Delay()
	{
		ChangeScene();
	}

	void ChangeScene()
	{
		Application.LoadLevel( "2. Game" );
	}
}
