// Stand-in for Unity's Transform: the hierarchy (parent, children, Find) and a plain placement.
// Inside a placeholder prefab and its copies, Find makes a missing named child (active, empty),
// standing for the child the real prefab would have held.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		internal Transform parentTransform;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		internal Vector3 localEulerAngles;

		internal void CopyPlacement(Transform from)
		{
			localPosition = from.localPosition;
			localScale = from.localScale;
			localEulerAngles = from.localEulerAngles;
		}

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value); }
		}

		internal void SetParent(Transform value)
		{
			if (parentTransform == value) return;
			GameObject go = gameObject;
			bool before = go.activeInHierarchy;
			Detach();
			parentTransform = value;
			if (value == null)
			{
				if (!go.asset) Scene.roots.Add(go);
			}
			else
			{
				value.children.Add(this);
			}
			go.ActivityChanged(before);
		}

		internal void Detach()
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			else Scene.roots.Remove(gameObject);
			parentTransform = null;
		}

		public int childCount { get { return children.Count; } }
		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

		public Transform Find(string path)
		{
			Transform current = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = current.children.Find(c => c.name == part);
				if (next == null)
				{
					if (!current.gameObject.placeholder) return null;
					var child = new GameObject(part, true, current.gameObject.asset);
					child.transform.parentTransform = current;
					current.children.Add(child.transform);
					next = child.transform;
				}
				current = next;
			}
			return current;
		}

		/// <summary>
		/// Adds parent offsets only, ignoring parent rotation and scale, unlike Unity, where world
		/// position applies the parent's rotation and scale too.
		/// </summary>
		public Vector3 position { get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; } }

		public Vector3 eulerAngles
		{
			get { return parentTransform == null ? localEulerAngles : parentTransform.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles; }
		}

		public void Rotate(Vector3 eulers) { localEulerAngles = Vector3.Repeat360(localEulerAngles + eulers); }

		// 向きをターゲットへ向ける（Y軸回り・X軸回りの角度を求める）
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			float yaw = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg;
			float pitch = -Mathf.Atan2(d.y, Mathf.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
			eulerAngles = Vector3.Repeat360(new Vector3(pitch, yaw, 0));
		}

		public void LookAt(Transform target) { LookAt(target.position); }
	}
}
