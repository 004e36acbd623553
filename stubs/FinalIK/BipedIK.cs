// Stand-in for FinalIK's RootMotion.FinalIK.BipedIK: each frame after the animation it moves the hand bones toward
// their IK targets by their weights (a straight reach, no arm chain), and puts them back before the next animation.
using UnityEngine;

namespace RootMotion.FinalIK
{
	public class BipedIK : MonoBehaviour
	{
		public BipedReferences references = new BipedReferences();
		public BipedIKSolvers solvers = new BipedIKSolvers();
		Vector3 leftAnimated, rightAnimated;
		bool moved;

		// the animated pose comes back before the animator and the scripts move the hands again
		void Update()
		{
			if (!moved) return;
			moved = false;
			if (references.leftHand != null) references.leftHand.localPosition = leftAnimated;
			if (references.rightHand != null) references.rightHand.localPosition = rightAnimated;
		}

		void LateUpdate()
		{
			moved = true;
			Reach(references.leftHand, solvers.leftHand, ref leftAnimated);
			Reach(references.rightHand, solvers.rightHand, ref rightAnimated);
		}

		static void Reach(Transform hand, IKSolverLimb solver, ref Vector3 animated)
		{
			if (hand == null) return;
			animated = hand.localPosition;
			if (solver.IKPositionWeight > 0f) hand.position = Vector3.Lerp(hand.position, solver.IKPosition, Mathf.Clamp01(solver.IKPositionWeight));
		}

		// Unity copies serialized plain classes by value when it clones an object: each clone gets its own solvers.
		internal override Component CloneComponent()
		{
			BipedIK c = (BipedIK)base.CloneComponent();
			c.solvers = new BipedIKSolvers();
			c.solvers.leftHand.IKPosition = solvers.leftHand.IKPosition;
			c.solvers.leftHand.IKPositionWeight = solvers.leftHand.IKPositionWeight;
			c.solvers.rightHand.IKPosition = solvers.rightHand.IKPosition;
			c.solvers.rightHand.IKPositionWeight = solvers.rightHand.IKPositionWeight;
			return c;
		}
	}

	[System.Serializable]
	public class BipedReferences
	{
		public Transform leftHand;
		public Transform rightHand;
	}

	public class BipedIKSolvers
	{
		public IKSolverLimb leftHand = new IKSolverLimb();
		public IKSolverLimb rightHand = new IKSolverLimb();
	}

	public class IKSolverLimb
	{
		public Vector3 IKPosition;
		public float IKPositionWeight;
	}
}
