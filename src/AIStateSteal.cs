using UnityEngine;
using StateDictionary;

public class AIStateSteal : AIState {
	public override bool CheckCondition() { return false; }
	public override void StopState() { }
	public override void ActionState() { }
	public override void InitState() { }
	public override bool Check_CanUserInputAction(UIEventEnum_Action action) { return false; }
}
