// Stand-in for UnityEngine.Transform: a hierarchy with local position/rotation/scale and the world values
// derived from it, LookAt, directions, FindChild/GetChild.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTrans;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentTrans; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				SetParentKeepLocal(value);
				position = p;
				rotation = r;
			}
		}

		public void SetParent(Transform p) { parent = p; }
		public void SetParent(Transform p, bool worldPositionStays) { if (worldPositionStays) parent = p; else SetParentKeepLocal(p); }

		internal void SetParentKeepLocal(Transform p)
		{
			if (parentTrans == p) return;
			bool was = gameObject.activeInHierarchy;
			if (parentTrans != null) parentTrans.children.Remove(this);
			parentTrans = p;
			if (p != null) p.children.Add(this);
			bool now = gameObject.activeInHierarchy;
			if (was != now) Engine.ActivationChanged(gameObject, now);
		}

		public Transform root { get { Transform t = this; while (t.parentTrans != null) t = t.parentTrans; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t.children)
					if (c.name == part) { found = c; break; }
				if (found == null) return null;
				t = found;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }

		public Vector3 position
		{
			get { return parentTrans == null ? localPosition : parentTrans.TransformPoint(localPosition); }
			set { localPosition = parentTrans == null ? value : parentTrans.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTrans == null ? localRotation : parentTrans.rotation * localRotation; }
			set { localRotation = parentTrans == null ? value : Quaternion.Inverse(parentTrans.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Vector3 lossyScale
		{
			get { return parentTrans == null ? localScale : Vector3.Scale(parentTrans.lossyScale, localScale); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }

		/// <summary>
		/// This scales by lossyScale, then rotates and adds position, so it does not reproduce the
		/// skew that a rotated parent with uneven scale gives in Unity's full matrix.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(dir, worldUp);
		}

		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}
	}
}
