/*
 * Keeps this UI object over a 3D transform each LateUpdate. It maps the transform's position plus
 * offset through the game camera's viewport into the UI camera's world space.
 */
using UnityEngine;
using System.Collections;

// 3D 위치를 따라다니는 UI
public class UI_Follow3D : MonoBehaviour
{
	public Transform followTrans;
	public UILabel label;
	public IEnumerator curCo;
	public Vector3 offset = new Vector3(0f, 0.5f, 0f);
	private Camera gameCam;

	public void Set_Info(Transform trans, Camera cam)
	{
		followTrans = trans;
		gameCam = cam;
		Update_Position();
	}

	void LateUpdate()
	{
		Update_Position();
	}

	void Update_Position()
	{
		// Nothing moves until Set_Info supplies both the target and the camera.
		if(followTrans == null || gameCam == null || UICamera.mainCamera == null) {
			return;
		}
		Vector3 viewPos = gameCam.WorldToViewportPoint(followTrans.position + offset);
		Vector3 uiPos = UICamera.mainCamera.ViewportToWorldPoint(viewPos);
		// z is zeroed to keep the object on the UI plane.
		uiPos.z = 0f;
		transform.position = uiPos;
	}
}
