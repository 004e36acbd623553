// The players' animation table (asset data the engine's Animator plays): each state's length, looping and the
// animation events it fires at their times.
using UnityEngine;

public static class Animations
{
	static AnimationClip Clip(string name, float length, bool loop, params AnimationEvent[] events)
	{
		return new AnimationClip(name, length, loop, events);
	}

	static AnimationEvent At(float time, string function) { return new AnimationEvent(time, function); }

	// A dunk lifts the ball bone over the rim by the time the ball is released.
	static AnimationClip Dunk(string name)
	{
		AnimationClip clip = Clip(name, 1.5f, false, At(0.9f, "AnimationEvent_EnableShoot"));
		clip.bones.Add(new BoneMove("ballBone", BallBone, new Vector3(0f, 3.5f, 0.5f), 0.55f));
		return clip;
	}

	// the bones' rest positions in the model
	public static readonly Vector3 BallBone = new Vector3(0f, 1.1f, 0.4f);
	public static readonly Vector3 LeftHand = new Vector3(-0.25f, 1.3f, 0.35f);
	public static readonly Vector3 RightHand = new Vector3(0.25f, 1.3f, 0.35f);

	// Lifting the ball from the floor takes both hands down to it.
	static AnimationClip LiftUp()
	{
		AnimationClip clip = Clip("LiftUpBall", 0.5f, false);
		clip.bones.Add(new BoneMove("LeftHand", LeftHand, new Vector3(-0.15f, 0.3f, 0.45f), 0.4f));
		clip.bones.Add(new BoneMove("RightHand", RightHand, new Vector3(0.15f, 0.3f, 0.45f), 0.4f));
		return clip;
	}

	public static RuntimeAnimatorController Player()
	{
		AnimationClip jump = Clip("Jump", 1.0f, false, At(0.15f, "AnimationEvent_JumpStart"), At(0.85f, "AnimationEvent_JumpEnd"));
		jump.curveName = "JumpHeight";
		jump.curvePeak = 0.05f;
		return new RuntimeAnimatorController(
			Clip("None", 1.0f, true),
			Clip("Idle", 1.0f, true),
			Clip("Run", 0.6f, true, At(0.3f, "AnimationEvent_PlayStepSound")),
			Clip("Marking", 0.8f, true),
			jump,
			Clip("Steal", 0.6f, false, At(0.3f, "AnimationEvent_EnableSteal")),
			Clip("Receive", 0.4f, false),
			LiftUp(),
			Clip("Dribble_Idle", 0.5f, true, At(0.25f, "AnimationEvent_PlayDribbleSound")),
			Clip("Dribble_Run", 0.5f, true, At(0.25f, "AnimationEvent_PlayDribbleSound")),
			Clip("Dribble_RunCheck", 0.5f, true, At(0.25f, "AnimationEvent_PlayDribbleSound")),
			Clip("Dribble_Damaged", 0.8f, false),
			Clip("Shoot", 1.0f, false, At(0.45f, "AnimationEvent_EnableShoot")),
			Clip("Shoot_Fake", 0.6f, false),
			Clip("Shoot_Fadeway", 1.2f, false, At(0.6f, "AnimationEvent_EnableShoot")),
			Clip("Shoot_DoubleClutch", 1.4f, false, At(0.5f, "AnimationEvent_PlayDoubleClutchSound"), At(0.8f, "AnimationEvent_EnableShoot")),
			Clip("Shoot_Hook", 1.2f, false, At(0.6f, "AnimationEvent_EnableShoot")),
			Dunk("Shoot_ForwardDunk"),
			Dunk("Shoot_ForwardDunkLong"),
			Dunk("Shoot_CenterTwoHandDunk"),
			Dunk("Shoot_CenterOneHandDunk"),
			Dunk("Shoot_CenterDunkLong"),
			Dunk("Shoot_NewDunk1"),
			Dunk("Shoot_NewDunk2"),
			Clip("Pass", 0.6f, false, At(0.3f, "AnimationEvent_EnablePass")),
			Clip("Rebound", 1.0f, false, At(0.1f, "AnimationEvent_JumpStart"), At(0.3f, "AnimationEvent_EnableRebound"), At(0.9f, "AnimationEvent_JumpEnd")));
	}
}
