// Stand-in for FinalIK's RootMotion.FinalIK.BipedIK: holds the hand IK targets and weights the game sets (it poses no bones).
using UnityEngine;

namespace RootMotion.FinalIK
{
	public class BipedIK : MonoBehaviour
	{
		public BipedIKSolvers solvers = new BipedIKSolvers();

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
