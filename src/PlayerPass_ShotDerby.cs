/*
 * Pass state that only sets its state type and keeps the base hooks.
 */
using UnityEngine;

public class PlayerPass_ShotDerby : PlayerBase_ShotDerby
{
	void Awake()
	{
		stateType = PlayerState_ShotDerby.ShotDerby_Pass;
	}
}
