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

	// Whether an active widget with a collider lies under the screen point: the widget's rectangle (its size about
	// its centre, in its transform) seen through the UI camera.
	public static bool Raycast(Vector3 inPos)
	{
		Camera cam = mainCamera;
		if (cam == null) return false;
		foreach (UIWidget w in cam.GetComponentsInChildren<UIWidget>())
		{
			if (!w.enabled || w.collider == null || !w.collider.enabled) continue;
			Vector3 a = cam.WorldToScreenPoint(w.transform.TransformPoint(new Vector3(-w.width, -w.height, 0f) * 0.5f));
			Vector3 b = cam.WorldToScreenPoint(w.transform.TransformPoint(new Vector3(w.width, w.height, 0f) * 0.5f));
			if (Mathf.Min(a.x, b.x) <= inPos.x && inPos.x <= Mathf.Max(a.x, b.x) && Mathf.Min(a.y, b.y) <= inPos.y && inPos.y <= Mathf.Max(a.y, b.y)) return true;
		}
		return false;
	}
}
