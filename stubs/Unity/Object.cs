// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour):
// only the members the game's scripts call, behaving as Unity does in what they rely on. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		// 子・コンポーネントごと複製し、シーンに置く（名前は「元の名前(Clone)」）
		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be cloned here, since the cast throws for any other Object,
			// unlike Unity, whose Instantiate also accepts components and other objects.
			var source = (GameObject)original;
			var map = new Dictionary<object, object>();
			GameObject copy = source.CloneTree(map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map)
			{
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			}
			copy.ForEachInTree(g => g.asset = false);
			Scene.roots.Add(copy);
			copy.Activated();
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Unity が複製するのはシリアライズされるフィールドだけ
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
					object value = f.GetValue(from);
					f.SetValue(to, value != null && map.TryGetValue(value, out object mapped) ? mapped : value);
				}
			}
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
		}

		/// <summary>
		/// Only GameObjects can be destroyed here, as the cast throws on a component, unlike Unity,
		/// which also destroys single components.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj == null) return;
			((GameObject)obj).DestroyTree();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;

		internal bool awoken;
		internal bool started;

		// Unity がリフレクションで呼ぶメッセージ（一番派生した型で宣言されたもの）
		internal void Message(string method)
		{
			for (Type t = GetType(); t != null && t != typeof(Behaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
				{
					try
					{
						object result = m.Invoke(this, null);
						if (result is IEnumerator routine && this is MonoBehaviour mb) mb.StartCoroutine(routine);
					}
					catch (TargetInvocationException e)
					{
						Debug.LogException(e.InnerException);
					}
					return;
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine(this, routine);
			Scene.coroutines.Add(co);
			co.Step();
			return co;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			for (Type t = GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null) return StartCoroutine((IEnumerator)m.Invoke(this, null));
			}
			return null;
		}

		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
	}
}
