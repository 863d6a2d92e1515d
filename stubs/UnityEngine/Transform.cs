// Stand-in for the Unity 4 engine (UnityEngine): Transform, a real parent/child hierarchy of local
// position, rotation and scale, with the world values computed through the chain of parents.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 lpos = new Vector3(0, 0, 0), lscale = new Vector3(1, 1, 1);
		internal Quaternion lrot = Quaternion.identity;
		internal Transform par;
		internal readonly List<Transform> children = new List<Transform>();

		internal static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		static Vector3 Div(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}

		public Transform parent
		{
			get { return par; }
			set
			{
				if (value == this) return;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if (par != null) par.children.RemoveAll(x => ReferenceEquals(x, this));
				par = value;
				if (par != null) par.children.Add(this);
				position = p;
				rotation = r;
				lscale = par == null ? s : Div(s, par.lossyScale);
			}
		}
		internal Transform root { get { return par == null ? this : par.root; } }

		public Vector3 localPosition { get { return lpos; } set { lpos = value; } }
		public Quaternion localRotation { get { return lrot; } set { lrot = value; } }
		public Vector3 localScale { get { return lscale; } set { lscale = value; } }
		internal Vector3 lossyScale { get { return par == null ? lscale : Mul(par.lossyScale, lscale); } }

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 x = lpos + Quaternion.Rotate(lrot, Mul(lscale, p));
			return par == null ? x : par.TransformPoint(x);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = par == null ? p : par.InverseTransformPoint(p);
			return Div(Quaternion.Rotate(Quaternion.Inverse(lrot), q - lpos), lscale);
		}
		public Vector3 TransformDirection(Vector3 d) { return Quaternion.Rotate(rotation, d); }

		public Vector3 position
		{
			get { return par == null ? lpos : par.TransformPoint(lpos); }
			set { lpos = par == null ? value : par.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return par == null ? lrot : Quaternion.Mul(par.rotation, lrot); }
			set { lrot = par == null ? value : Quaternion.Mul(Quaternion.Inverse(par.rotation), value); }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return lrot.eulerAngles; } set { lrot = Quaternion.Euler(value); } }
		public Vector3 forward { get { return Quaternion.Rotate(rotation, new Vector3(0, 0, 1)); } }
		public Vector3 right { get { return Quaternion.Rotate(rotation, new Vector3(1, 0, 0)); } }
		public Vector3 up { get { return Quaternion.Rotate(rotation, new Vector3(0, 1, 0)); } }
		/// <summary>
		/// Built from the world position, rotation and lossyScale, so under a rotated parent with
		/// non-uniform scale this matrix has no shear, unlike Unity, whose localToWorldMatrix is
		/// the product of the parents' matrices and can carry that shear.
		/// </summary>
		public Matrix4x4 localToWorldMatrix { get { return Matrix4x4.TRS(position, rotation, lossyScale); } }

		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles.x, eulerAngles.y, eulerAngles.z, Space.Self); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(xAngle, yAngle, zAngle, Space.Self); }
		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
		{
			Quaternion e = Quaternion.Euler(xAngle, yAngle, zAngle);
			if (relativeTo == Space.Self) lrot = Quaternion.Mul(lrot, e);
			else rotation = Quaternion.Mul(e, rotation);
		}
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.magnitude > 1e-6f) rotation = Quaternion.LookRotation(d);
		}

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.gameObject.name == part && !c.destroyed) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform GetChild(int index) { return children[index]; }
		public int childCount { get { return children.Count; } }
		public int GetChildCount() { return children.Count; }
		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}
}
