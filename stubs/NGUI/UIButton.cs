// Stand-in for NGUI's UIButton: its normal sprite (shown by the UISprite on the same object), whether it takes taps
// and, as NGUI, its disabled sprite shown while it does not.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	string mNormalSprite;
	public string disabledSprite;

	public string normalSprite
	{
		get
		{
			if (mNormalSprite == null)
			{
				UISprite sprite = GetComponent<UISprite>();
				if (sprite != null) mNormalSprite = sprite.spriteName;
			}
			return mNormalSprite;
		}
		set
		{
			mNormalSprite = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null && !string.IsNullOrEmpty(value)) sprite.spriteName = value;
		}
	}

	// As NGUI: off when the script is disabled or its collider is; switching it toggles the collider if there is one.
	public bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = collider;
			return col == null || col.enabled;
		}
		set
		{
			if (isEnabled == value) return;
			string normal = normalSprite;
			Collider col = collider;
			if (col != null) col.enabled = value;
			else enabled = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null && !string.IsNullOrEmpty(disabledSprite)) sprite.spriteName = value ? normal : disabledSprite;
		}
	}
}
