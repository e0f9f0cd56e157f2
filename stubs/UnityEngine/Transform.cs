// Stand-in for the Unity engine's Transform: the parent/child hierarchy with local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// World position and rotation are worked out on each read from the parent chain, never cached;
	/// SetParent moves the transform between children lists and calls Engine.Refresh when the move
	/// changes whether the object is active in the hierarchy.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		Vector3 m_LocalPosition;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;
		public bool hasChanged;

		public Vector3 localPosition { get => m_LocalPosition; set { m_LocalPosition = value; hasChanged = true; } }
		public Quaternion localRotation { get => m_LocalRotation; set { m_LocalRotation = Quaternion.Normalize(value); hasChanged = true; } }  // kept normalised, as the engine keeps it
		/// <summary>
		/// Unlike the engine, setting the scale leaves hasChanged unset.
		/// </summary>
		public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
		public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

		public Vector3 position
		{
			get => m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
			set => localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
			set => localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * Quaternion.Normalize(value);
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
		public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }

		static Vector3 Inv(Vector3 s) => new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z);
		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p) => Vector3.Scale(Inv(lossyScale), Quaternion.Inverse(rotation) * (p - position));
		public Vector3 TransformDirection(Vector3 d) => rotation * d;

		public Transform parent { get => m_Parent; set => SetParent(value, true); }
		public int childCount => m_Children.Count;
		public Transform GetChild(int index) => m_Children[index];
		public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();

		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == null) p = null;
			bool wasActive = gameObject.activeInHierarchy;
			Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
			m_Parent?.m_Children.Remove(this);
			m_Parent = p;
			p?.m_Children.Add(this);
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				m_LocalScale = p == null ? scale : Vector3.Scale(scale, Inv(p.lossyScale));
			}
			if (wasActive != gameObject.activeInHierarchy) Engine.Refresh(gameObject);
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.m_Children) if (!c.m_Destroyed && c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
		public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) { Vector3 d = worldPosition - position; if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp); }

		public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRotation = m_LocalRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);

		public void Translate(Vector3 translation) => Translate(translation, Space.Self);
		public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);

		internal void CopyLocal(Transform from) { m_LocalPosition = from.m_LocalPosition; m_LocalRotation = from.m_LocalRotation; m_LocalScale = from.m_LocalScale; }
	}
}
