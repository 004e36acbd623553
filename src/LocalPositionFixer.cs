/*
 * Each frame, after all Update calls, snaps the flagged axes of this object's local position back
 * to fixed values and leaves the unflagged axes free.
 */
using UnityEngine;

public class LocalPositionFixer : MonoBehaviour 
{
	public float x = 0f;
	public float y = 0f;
	public float z = 0f;
	public bool xFix = true;
	public bool yFix = true;
	public bool zFix = true;
	private Vector3 position;
	
	void Start() 
	{
		position = new Vector3(x,y,z);
	}
	
	void LateUpdate() 
	{
		// Starts from the current local position each frame, so unflagged axes keep whatever
		// movement happened this frame.
		position = transform.localPosition;
		if (xFix) position.x = x;
		if (yFix) position.y = y;
		if (zFix) position.z = z;
		transform.localPosition = position;
	}
}
