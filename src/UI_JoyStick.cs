/*
 * Drives an on-screen NGUI joystick and action buttons, turning touch input into move and action
 * events for UI_GameEvent.Instance whenever that instance exists. A press starts Co_CheckMove,
 * which compares the stored touch position with the pad centre in screen pixels each frame and
 * moves the handle. A release stops it, sends a zero move and starts Co_ReturnCenter. The D button
 * spends the shared boosterGage while held, and Start_BoosterGage must be called to start the
 * coroutines that refill the gage and show it on two sprites.
 */
using UnityEngine;
using System.Collections;

public class UI_JoyStick : MonoBehaviour {

	public UIPanel rootPanel;
	public Transform centerPos;
	public Transform handle;
	public Camera uiCam;
	/// <summary>
	/// Clamp for the drag distance in screen pixels; the clamped value is then used directly as the
	/// handle's local offset.
	/// </summary>
	public float radius = 10f;
	/// <summary>
	/// Strength passed to NGUIMath.SpringLerp when the handle springs back to centre.
	/// </summary>
	public float returnSpeed = 10f;

	public GameObject root_Dice;

	// 터치
	private UICamera.MouseOrTouch pressedTouch;




	/// <summary>
	/// Booster
	/// </summary>
	public float boosterGage = 0;
	/// <summary>
	/// True while Co_BoosterPress is draining; it pauses the refill in Co_BoosterGage and is
	/// cleared only by the D release handler.
	/// </summary>
	private bool isBoosterPress = false;
	public UISprite sprite_BoosterGage;
	public UISprite sprite_Man;


	void Start () {
	}
	
	public void Start_BoosterGage()
	{
		StartCoroutine( Co_BoosterGage() );
		StartCoroutine(Co_BossterColor() );
	}

	void Update () {
	
	}

	/// <summary>
	/// Waits activeTime seconds of RealTime, then sets root_Dice's active state to sig; the wait
	/// lasts at least one frame even when activeTime is 0.
	/// </summary>
	IEnumerator Co_DiceActie( float activeTime , bool sig )
	{
		float time = 0;
		while( true )
		{
			yield return null;
			time += RealTime.deltaTime;
			if( time >= activeTime ) break;
		}
		root_Dice.SetActive( sig );
	}

	#region JoyStick

	/// <summary>
	/// 조이패드를 터치하면 호출
	/// </summary>
	public void Pad_OnPress()
	{
		// StopCoroutine with a string only stops coroutines started by name, which is why both are
		// started with strings. Stopping both first keeps one tracking loop running and stops the
		// return spring from fighting the drag.
		StopCoroutine( "Co_CheckMove");
		StopCoroutine( "Co_ReturnCenter");
		StartCoroutine( "Co_CheckMove" );
		
		// Co_CheckMove already ran its first pass inside StartCoroutine, possibly while
		// pressedTouch was still null from the last release, so tracking takes effect from the
		// next frame.
		pressedTouch = UICamera.currentTouch;

	}

	/// <summary>
	/// 조이패드에서 손가락을 뗀 직후 호출
	/// </summary>
	public void Pad_OnRelese()
	{
		if (UI_GameEvent.Instance != null) 
		{
			// Sends a zero direction with false so listeners stop moving before the handle springs
			// back.
			UI_GameEvent.Instance.DistributeDelegate_Move (Vector3.zero, false);
		}
		StopCoroutine( "Co_CheckMove");

		StopCoroutine( "Co_ReturnCenter");
		StartCoroutine( "Co_ReturnCenter");
		
		pressedTouch = null;

	}

	/// <summary>
	/// 조이패드를 누르면서 드래그하고 있는 상태중에 호출
	/// </summary>
	public void Pad_OnDrag()
	{
		// Refreshes the touch reference on each drag event; Co_CheckMove reads its pos every
		// frame.
		pressedTouch = UICamera.currentTouch;
	}
	
	/// <summary>
	/// 트레킹 드래그
	/// </summary>
	/// <returns>The check move.</returns>
	IEnumerator Co_CheckMove()
	{
		while (true) 
		{
			if( pressedTouch != null )
			{
				// 터치 정보가 저장된 Vector3(터치 위치)
				Vector3 touchPos = new Vector3( pressedTouch.pos.x, pressedTouch.pos.y, 0);

				// 변수 얻기 : 조이 패드의 중심 위치(uiCam.WorldToViewToPoint >> 뷰포트 좌표)
				float fwidth = UnityEngine.Screen.width;
				
				// The viewport centre (0..1) is scaled to pixels to match the touch position.
				// Example: centre at viewport (0.2, 0.3) on 1280x720 gives (256, 216); a touch at
				// (300, 216) gives dir (44, 0), clamped to 10, so the handle sits at (10, 0) and
				// the sent direction is (1, 0).
				float fhegith = UnityEngine.Screen.height;
				
				Vector3 center = uiCam.WorldToViewportPoint(centerPos.position);
				center.x *= fwidth;
				center.y *= fhegith;
				
				// Zeroed so the distance is measured in 2D only.
				center.z = 0;
				
				// 조이 패드 중심 위치(center)에서 손가락 터치 위치로 이동하는 방향 벡터
				Vector3 dir = touchPos - center;
				
				// 조이 패드의 중심에서 벗어난 거리(크기값)
				float dis = Mathf.Clamp(dir.magnitude, 0, radius);
				
				// 손가락이 어느 정도 범위를 벗어나면 조이패드 핸들을 움직인다..
				if( dis > 1f)
				{
					// 방향 벡터를 정규화(크기는 1이함...)
					dir.Normalize();
					// 핸들의 위치를 손가락의 방향으로 이동
					handle.localPosition = dir * dis;

					// Reached only when dis > 1; offsets of one pixel or less neither move the
					// handle nor send a move, so the last direction sent stays in effect.
					if (UI_GameEvent.Instance != null) 
					{
						UI_GameEvent.Instance.DistributeDelegate_Move (dir, true);
					}
				}
				
			}
			
			
			yield return null;
		}
	}
	
	/// <summary>
	/// 조이패드에서 터치제거시  초기자리로 돌아가는 처리
	/// </summary>
	/// <returns>The return center.</returns>
	IEnumerator Co_ReturnCenter()
	{
		while( true )
		{
			// Eases toward zero at twice the frame time. The loop exits after the yield once the
			// offset is below 0.01, leaving that small remainder in place.
			handle.localPosition = NGUIMath.SpringLerp( handle.localPosition, Vector3.zero, returnSpeed, Time.deltaTime * 2f);

			yield return null;
			// 벡터의 길이가 0.01보다 작을 때 반복문이 끝나게 한다...
			if( handle.localPosition.magnitude < 0.01f) break;
		}
	}

	#endregion


	#region Button
	/// <summary>
	/// A, B and the C press and release handlers each forward one action enum and keep no state
	/// here.
	/// </summary>
	public void ButtonDelegate_Abutton()
	{
		if (UI_GameEvent.Instance != null) 
		{
			UI_GameEvent.Instance.DistributeDelegate_Action (UIEventEnum_Action.UIGameEvent_Abutton);
		}	
	}

	public void ButtonDelegate_Bbutton()
	{
		if (UI_GameEvent.Instance != null) 
		{
			UI_GameEvent.Instance.DistributeDelegate_Action (UIEventEnum_Action.UIGameEvent_Bbutton);
		}	
	}

	public void ButtonDelegate_CbuttonPress()
	{
		if (UI_GameEvent.Instance != null) 
		{
			UI_GameEvent.Instance.DistributeDelegate_Action( UIEventEnum_Action.UIGameEvent_CbuttonPress);
		}
	}
	public void ButtonDelegate_CbuttonRelese()
	{
		if (UI_GameEvent.Instance != null) 
		{
			UI_GameEvent.Instance.DistributeDelegate_Action( UIEventEnum_Action.UIGameEvent_CbuttonRelese);
		}		
	}

	public void ButtonDelegate_DbuttonPress()
	{
		// Restarting prevents two drains from running together on repeated presses.
		StopCoroutine( "Co_BoosterPress" );
		StartCoroutine( "Co_BoosterPress" );
	}

	public void ButtonDelegate_DbuttonRelese()
	{
		// Stopping mid-drain leaves the gage where it was; clearing the flag lets the refill
		// resume.
		StopCoroutine( "Co_BoosterPress" );

		isBoosterPress = false;
		if (UI_GameEvent.Instance != null) 
		{
			UI_GameEvent.Instance.DistributeDelegate_Action( UIEventEnum_Action.UIGameEvent_DbuttonRelese);
		}	
	}

	IEnumerator Co_BoosterPress()
	{
		// With an empty gage nothing is sent and isBoosterPress stays false.
		if( boosterGage > 0 )
		{
			if (UI_GameEvent.Instance != null) 
			{
				UI_GameEvent.Instance.DistributeDelegate_Action( UIEventEnum_Action.UIGameEvent_DbuttonPress);
			}	
		}
		else yield break;

		// The sound plays only when more than 0.1 of the gage remains.
		if( boosterGage > 0.1f ) 
		{
			Sound_Manager.PlaySound_Effect(SoundClipType.SoundClipType_Bosster);
		}

		isBoosterPress = true;

		
		float timeCo = 0.5f;

		while( true )
		{
			yield return null;
			// Drains 0.5 per second, so a full gage of 1.0 lasts about 2 seconds. The value can
			// dip slightly below 0 before the clamp in Co_BoosterGage resets it.
			boosterGage -= Time.deltaTime * timeCo;
			if( boosterGage <= 0 ) break;
		}

		if (UI_GameEvent.Instance != null) 
		{
			// Sends the release action itself when the gage runs out, even if the button is still
			// held.
			UI_GameEvent.Instance.DistributeDelegate_Action( UIEventEnum_Action.UIGameEvent_DbuttonRelese);
		}	

	}

	IEnumerator Co_BoosterGage()
	{
		// Refills 0.1 per second, so empty to full takes about 10 seconds; the clamp keeps it
		// within fillAmount's 0–1 range.
		float timeCo = 0.1f;
		while( true )
		{
			yield return null;
			// Written before the pause check so the bar also tracks the drain.
			sprite_BoosterGage.fillAmount = boosterGage;
			if( isBoosterPress == true ) continue;

			boosterGage = Mathf.Clamp( boosterGage + Time.deltaTime * timeCo , 0, 1f );
		}
	}

	IEnumerator Co_BossterColor()
	{
		Color blue = new Color( 71/255f , 211f/255f, 253f / 255f );
		Color red = new Color( 255f/255f , 86/255f , 25/255f );
		Color colorDir = blue - red;

		while( true )
		{
			yield return null;
			// Blue while any gage remains, red at zero or below.
			if( boosterGage > 0 )
			{
				sprite_Man.color = blue;
			}
			else
			{
				sprite_Man.color = red;
			}			
		}
	}




	#endregion




	// Android Plug in

	public AndroidJavaClass JJC;
	public AndroidJavaObject JJO;



	/// <summary>
	/// Called here and in OnDestroy.
	/// </summary>
	void OnEnable()
	{
		Debug.Log("UI_joystic--Onenable");
		MyShowRR();
		
	}
	void OnDisable()
	{
	}
	public void MyShowRR()
	{
		// Fetches the current activity through UnityPlayer and calls the named Java method on it.
		JJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		JJO = JJC.GetStatic<AndroidJavaObject>("currentActivity");
		if (JJO != null)
		{
			JJO.Call("ShowRRemove");
		}
	}


	void OnDestroy()
	{
		Debug.Log("UI_joystic--OnDestroy");
		MyShowRR();
	}









}
