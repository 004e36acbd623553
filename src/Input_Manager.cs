/*
 * Turns keyboard input into game events. GameStart subscribes Input_Keyboard to inputDelegate,
 * which Update calls each frame until GameEnd clears it. Movement axes and the A, S, D and keypad
 * 0 keys are forwarded to UI_GameEvent.Instance, and no event is sent while that instance is
 * missing.
 */
using UnityEngine;
using System;

public class Input_Manager : MonoBehaviour {
	
	public static Input_Manager Instance	= null;
	public GameObject	virtualPad;
	public bool	useVirtualPad;
	
	/// <summary>
	/// Each GameStart adds another subscription, so Input_Keyboard runs once per frame for each
	/// GameStart since the last GameEnd.
	/// </summary>
	System.Action inputDelegate;
	
	
	/// <summary>
	/// Records that the stick was active last frame, so exactly one stop event is sent when it
	/// returns to rest.
	/// </summary>
	bool prevPressed = false;
	void Awake() { Instance = this; }
	void Start() {}
	
	public void GameStart()
	{
		inputDelegate += Input_Keyboard;
		
		// On devices the virtual pad flag is always set; in the editor the inspector value is
		// kept.
		if( !Application.isEditor ) {
			useVirtualPad = true;
		}
		
		if( virtualPad != null ) virtualPad.SetActive(true);
	}
	
	public void GameEnd()
	{
		inputDelegate = null;
		if(virtualPad!=null)virtualPad.SetActive(false);
	}
	
	void Update () 
	{
		if( inputDelegate != null ) inputDelegate();
	}
	
	public static bool IsConnectedJoystick () 
	{
		return false;
	}
	
	
	void Input_Keyboard () 
	{
		if( UI_GameEvent.Instance == null  ) 
		{
			return;
		}
			
		Vector3 moveDir = Vector3.zero ;
		
		moveDir.x = Input.GetAxis("Horizontal");  // Left Stick
		moveDir.y = Input.GetAxis("Vertical");    // Left Stick
		
		// The sum of the absolute axis values acts as a dead zone. Example: x 0.2 and y 0.2 sum to
		// 0.4, pass the check and normalize to about (0.707, 0.707).
		float sum = Mathf.Abs(moveDir.x) + Mathf.Abs(moveDir.y);
		if( sum >= 0.3f ) 
		{
			moveDir.Normalize();
			UI_GameEvent.Instance.DistributeDelegate_Move( moveDir, true );
			prevPressed = true;
		}
		else 
		{
			if( prevPressed == true )
			{
				UI_GameEvent.Instance.DistributeDelegate_Move( Vector3.zero, false );
			}
			prevPressed = false;
		}	
		
		
		
		if( Input.GetKeyUp(KeyCode.A) )
		{
			// Only one of A and B fires per frame, so A wins if both happen at once; A and S fire
			// on release but keypad 0 fires on press.
			UI_GameEvent.Instance.DistributeDelegate_Action( UIEventEnum_Action.UIGameEvent_Abutton );
		}
		else if( Input.GetKeyUp(KeyCode.S) || Input.GetKeyDown(KeyCode.Keypad0) )
		{
			UI_GameEvent.Instance.DistributeDelegate_Action( UIEventEnum_Action.UIGameEvent_Bbutton );
		}
		
		
		// The C action is split into press and release events, so whatever receives it can measure
		// how long D was held.
		if( Input.GetKeyDown(KeyCode.D) )
		{
			UI_GameEvent.Instance.DistributeDelegate_Action( UIEventEnum_Action.UIGameEvent_CbuttonPress );
		}
		else if( Input.GetKeyUp(KeyCode.D) )
		{
			UI_GameEvent.Instance.DistributeDelegate_Action( UIEventEnum_Action.UIGameEvent_CbuttonRelese );
		}
	}
		
	
	void Input_GamePad () 
	{
		if( UI_GameEvent.Instance  == null ) 
		{
			return;
		}
		

		// Mirrors the keyboard mapping with joystick buttons: button 3 for A, 2 for B, 0 or 1 for
		// C, and 11 pauses the game.
		if( Input.GetKeyUp(KeyCode.Joystick1Button3) )
		{
			UI_GameEvent.Instance.DistributeDelegate_Action( UIEventEnum_Action.UIGameEvent_Abutton );
		}
		else if( Input.GetKeyUp(KeyCode.Joystick1Button2) )
		{
			UI_GameEvent.Instance.DistributeDelegate_Action( UIEventEnum_Action.UIGameEvent_Bbutton );
		}
		
		
		if( Input.GetKeyDown(KeyCode.Joystick1Button0) || Input.GetKeyDown(KeyCode.Joystick1Button1) ) 
		{
			UI_GameEvent.Instance.DistributeDelegate_Action( UIEventEnum_Action.UIGameEvent_CbuttonPress );
		}
		else if( Input.GetKeyUp(KeyCode.Joystick1Button0) || Input.GetKeyUp(KeyCode.Joystick1Button1) ) 
		{
			UI_GameEvent.Instance.DistributeDelegate_Action( UIEventEnum_Action.UIGameEvent_CbuttonRelese );
		}
		
		
		if( Input.GetKeyDown( KeyCode.Joystick1Button11 ) )
		{
			AndroidManager.instnace.ButtonPause_FromAndroid();
		}
	}
}
