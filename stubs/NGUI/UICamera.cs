// Stand-in for NGUI's UICamera: the UI's camera and the current touch, whose position the host sets from its "touch" command.
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
	}

	// One touch, as the host feeds one: the same object while it moves, so a script holding it sees it move.
	public static MouseOrTouch currentTouch = new MouseOrTouch();

	// The Camera of the first active and enabled UICamera.
	public static Camera mainCamera
	{
		get
		{
			foreach (GameObject go in Engine.SceneObjects())
			{
				UICamera ui = go.GetComponent<UICamera>();
				if (ui != null && ui.isActiveAndEnabled) return ui.camera;
			}
			return null;
		}
	}

	// Called by the host on "touch down|move|up X Y" (screen pixels).
	public static void SetTouch(Vector2 pos)
	{
		currentTouch.pos = pos;
	}

	// Whether a UI widget is under the screen point. Widgets have no layout here, so none ever is.
	public static bool Raycast(Vector3 inPos)
	{
		return false;
	}
}
