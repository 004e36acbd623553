/*
 * Holds the NGUI references for one mission entry, plus an achievement ID hidden from the
 * Inspector.
 */
using UnityEngine;

public class UI_MissionItemInfo : MonoBehaviour {

	public UILabel label_Coin;
	public UILabel label_Desc;
	public UILabel label_Progress;
	public UIButton button_Get;

	[HideInInspector]
	public string achievementID;


}
