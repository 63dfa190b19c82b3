// Stand-in for Unity's GameObject: activity, components and the messages Unity sends with them.
// Inside a placeholder prefab (see Resources.cs) and its copies, GetComponent<T> adds a missing T,
// standing for the component the real prefab would have held.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class GameObject : Object
	{
		public Transform transform { get; private set; }
		internal readonly List<Component> components = new List<Component>();
		internal bool placeholder;
		internal bool asset;
		bool _activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Scene.roots.Add(this);
		}

		internal GameObject(string name, bool placeholder, bool asset)
		{
			this.name = name;
			this.placeholder = placeholder;
			this.asset = asset;
			transform = new Transform { gameObject = this };
			components.Add(transform);
		}

		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy { get { return !destroyed && _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			bool before = activeInHierarchy;
			_activeSelf = value;
			ActivityChanged(before);
		}

		// 親子関係・表示の変化で、アクティブになったものに Awake/OnEnable、非アクティブになったものに OnDisable を送る
		internal void ActivityChanged(bool before)
		{
			if (asset || before == activeInHierarchy) return;
			if (activeInHierarchy) Activated(); else Deactivated();
		}

		internal void Activated()
		{
			if (!activeInHierarchy) return;
			foreach (Behaviour b in components.OfType<Behaviour>().ToList())
			{
				if (destroyed || b.destroyed) return;
				Enable(b);
			}
			foreach (Transform child in transform.children.ToList()) child.gameObject.Activated();
		}

		static void Enable(Behaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				b.Message("Awake");
			}
			if (b.enabled && !b.destroyed) b.Message("OnEnable");
		}

		void Deactivated()
		{
			foreach (Transform child in transform.children.ToList()) if (child.gameObject.activeSelf) child.gameObject.Deactivated();
			foreach (Behaviour b in components.OfType<Behaviour>().ToList())
			{
				Scene.StopCoroutines(b);
				if (b.enabled && b.awoken) b.Message("OnDisable");
			}
		}

		internal void ForEachInTree(Action<GameObject> action)
		{
			action(this);
			foreach (Transform child in transform.children.ToList()) child.gameObject.ForEachInTree(action);
		}

		internal GameObject CloneTree(Dictionary<object, object> map)
		{
			var copy = new GameObject(name, placeholder, asset) { _activeSelf = _activeSelf };
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.CopyPlacement(transform);
			foreach (Component c in components)
			{
				if (c is Transform) continue;
				// The copy is a new, blank instance of each component type, so its field values
				// are not carried over. Unity's Instantiate copies serialized fields.
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in transform.children)
			{
				GameObject childCopy = child.gameObject.CloneTree(map);
				childCopy.transform.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		internal void DestroyTree()
		{
			if (destroyed) return;
			if (activeInHierarchy && !asset) Deactivated();
			foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyTree();
			foreach (Behaviour b in components.OfType<Behaviour>().ToList()) if (b.awoken) b.Message("OnDestroy");
			transform.Detach();
			Scene.roots.Remove(this);
			destroyed = true;
			foreach (Component c in components) c.destroyed = true;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is Behaviour b && activeInHierarchy && !asset) Enable(b);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			Component found = components.FirstOrDefault(c => type.IsInstanceOfType(c));
			if (found == null && placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
			{
				// Only objects made by Resources as placeholders do this. Objects built with the
				// public constructor get null for a missing component, as in Unity.
				found = AddComponent(type);
			}
			return found;
		}

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
	}
}
