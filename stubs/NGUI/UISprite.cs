// Stand-in for NGUI's UISprite: the atlas sprite's name and the fill amount it shows (the host's "show" prints them).
using UnityEngine;

public class UISprite : UIWidget
{
	public string spriteName;
	float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}
