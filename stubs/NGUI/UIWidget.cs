// Stand-in for NGUI's UIWidget: the colour and pixel size a widget holds (it draws nothing).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	int mWidth = 100;
	int mHeight = 100;

	// As NGUI, a widget is never smaller than 2 x 2 pixels.
	public int width
	{
		get { return mWidth; }
		set { mWidth = value < 2 ? 2 : value; }
	}

	public int height
	{
		get { return mHeight; }
		set { mHeight = value < 2 ? 2 : value; }
	}

	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	// NGUI's widget part: whole-pixel position, unit scale (keeping the sign). There is no atlas, so a sprite keeps its size.
	public void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Round(pos.x), Round(pos.y), Round(pos.z));
		Vector3 ls = transform.localScale;
		transform.localScale = new Vector3(Mathf.Sign(ls.x), Mathf.Sign(ls.y), 1f);
	}

	static float Round(float f) { return (float)System.Math.Round(f); }
}
