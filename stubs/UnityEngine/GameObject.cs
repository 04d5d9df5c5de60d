// Stand-in for Unity's GameObject (the engine is not rebuilt): scene objects with components, Find by name or path, tags, SetActive, SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool activeSelfFlag = true;
		[NonSerialized] internal bool asset;
		[NonSerialized] Transform tr;
		/// <summary>
		/// Any string is accepted here, while Unity throws when a tag that is not defined in its
		/// tag list is assigned.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name) : this(name, typeof(Transform), true) { }
		internal GameObject(string name, Type transformType, bool register)
		{
			this.name = name;
			tr = (Transform)Activator.CreateInstance(transformType, true);
			tr.go = this;
			components.Add(tr);
			if (register) EngineHost.objects.Add(this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy { get { return !destroyed && activeSelfFlag && (tr.parentT == null ? !asset : tr.parentT.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			if (was != activeInHierarchy) EngineHost.ActiveChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			// as Unity: required components are added first (a UI component turns the Transform into a RectTransform)
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in r.types)
					if (t == typeof(RectTransform)) { if (!(tr is RectTransform)) UseRectTransform(); }
					else if (t != null && GetComponent(t) == null) AddComponent(t);
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			EngineHost.ComponentAdded(c);
			return c;
		}

		void UseRectTransform()
		{
			var rt = new RectTransform { go = this, lp = tr.lp, lr = tr.lr, ls = tr.ls, parentT = tr.parentT };
			rt.children.AddRange(tr.children);
			foreach (Transform c in rt.children) c.parentT = rt;
			if (tr.parentT != null) tr.parentT.children[tr.parentT.children.IndexOf(tr)] = rt;
			components[components.IndexOf(tr)] = rt;
			tr.destroyed = true;
			tr = rt;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type) return c;
			return null;
		}
		public T[] GetComponents<T>() { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c); }
		public Component[] GetComponents(Type type) { return components.FindAll(c => type.IsInstanceOfType(c)).ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { T[] a = GetComponentsInChildren<T>(includeInactive); return a.Length > 0 ? a[0] : default(T); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			var r = new List<Component>();
			Collect(this, type, includeInactive, r);
			return r.ToArray();
		}
		static void Collect(GameObject g, Type type, bool inactive, List<Component> r)
		{
			if (!inactive && !g.activeInHierarchy) return;
			foreach (Component c in g.components) if (type.IsInstanceOfType(c)) r.Add(c);
			foreach (Transform t in g.tr.children) Collect(t.gameObject, type, inactive, r);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!EngineHost.SendMessageTo(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// ---- finding in the scene (active objects only)
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			bool anchored = name.StartsWith("/");
			string[] path = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			if (path.Length == 0) return null;
			foreach (GameObject g in EngineHost.objects)
			{
				if (g.destroyed || g.name != path[path.Length - 1] || !g.activeInHierarchy) continue;
				Transform t = g.tr;
				int i = path.Length - 2;
				for (; i >= 0; i--)
				{
					t = t.parentT;
					if (t == null || t.gameObject.name != path[i]) break;
				}
				if (i < 0 && (!anchored || t.parentT == null)) return g;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null here (and an empty array below), unlike Unity,
			// which throws for an undefined tag.
			foreach (GameObject g in EngineHost.objects) if (!g.destroyed && g.tag == tag && g.activeInHierarchy) return g;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return EngineHost.objects.FindAll(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}
}
