// Stand-in for the Unity engine's object model (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;
		public virtual string name { get => objectName; set => objectName = value; }
		public override string ToString() => name;

		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => a ? b && ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other && this == other;
		public override int GetHashCode() => base.GetHashCode();

		internal Object Copy() => (Object)MemberwiseClone();

		/// <summary>
		/// Only a game object is marked for removal here; destroying a component does nothing,
		/// unlike Unity, which removes that component.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go) go.pendingDestroy = true;
		}

		public static void DontDestroyOnLoad(Object obj) => ((obj as Component)?.gameObject ?? (GameObject)obj).transform.root.gameObject.persistent = true;

		/// <summary>
		/// Only a GameObject can be copied here, since a component throws on the cast; Unity copies
		/// the component's object and returns the copy's component.
		/// </summary>
		public static Object Instantiate(Object original) => Engine.Clone((GameObject)original);
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool self = true, persistent, pendingDestroy, asset;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			asset = Engine.assetMode;
			if (!asset) Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeSelf => self;
		public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool live => this && !asset;

		public void SetActive(bool value)
		{
			if (value == self) return;
			if (!value)
				foreach (var b in Behaviours()) b.Disable();
			self = value;
			if (value && live && !Engine.building) foreach (var b in Behaviours()) b.Wake();
		}

		internal IEnumerable<MonoBehaviour> Behaviours() => transform.GetComponentsInChildren<MonoBehaviour>(true);

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			if (c is MonoBehaviour b && live && !Engine.building) b.Wake();
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T GetComponentInChildren<T>() => transform.GetComponentInChildren<T>();
		public T GetComponentInParent<T>() => transform.GetComponentInParent<T>();

		public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.Active().FirstOrDefault(g => g.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public bool CompareTag(string t) => gameObject.tag == t;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent)
				if (t.gameObject.GetComponent<T>() is T found && found != null) return found;
			return default;
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			void Walk(Transform t)
			{
				if (!includeInactive && !t.gameObject.activeSelf) return;
				list.AddRange(t.gameObject.components.OfType<T>());
				foreach (var c in t.children) Walk(c);
			}
			if (includeInactive || gameObject.activeInHierarchy) Walk(transform);
			return list.ToArray();
		}
		internal virtual void Copied() { }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field, so setting it sends no OnEnable or OnDisable, unlike Unity's
		/// enabled property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		List<Routine> routines = new List<Routine>();

		class Routine { public string name; public IEnumerator body; public object wait; public float until; public int frame; public bool stopped; }

		public static void print(object message) => Engine.Print(message?.ToString());

		internal override void Copied() { awoken = started = false; routines = new List<Routine>(); }

		internal void Wake()
		{
			if (!gameObject.activeInHierarchy) return;
			if (!awoken) { awoken = true; Send("Awake"); }
			if (enabled && gameObject.activeInHierarchy) Send("OnEnable");
		}

		internal void Disable()
		{
			if (!awoken || !gameObject.activeInHierarchy) return;
			if (enabled) Send("OnDisable");
			routines.Clear();
		}

		internal void Send(string message, object arg = null)
		{
			var m = Engine.Method(GetType(), message);
			if (m == null) return;
			try { m.Invoke(this, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { Engine.Report(e.InnerException); }
		}

		public void StartCoroutine(string methodName, object value = null)
		{
			var m = Engine.Method(GetType(), methodName);
			Run(new Routine { name = methodName, body = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null) });
		}

		public void StartCoroutine(IEnumerator routine) => Run(new Routine { body = routine });

		public void StopCoroutine(string methodName)
		{
			foreach (var r in routines.Where(r => r.name == methodName)) r.stopped = true;
			routines.RemoveAll(r => r.stopped);
		}

		void Run(Routine r)
		{
			routines.Add(r);
			Step(r);
		}

		void Step(Routine r)
		{
			r.frame = Time.frameCount;
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Engine.Report(e); more = false; }
			if (!more || r.stopped) { routines.Remove(r); return; }
			r.wait = r.body.Current;
			if (r.wait is WaitForSeconds s) r.until = Time.time + s.seconds;
			if (r.wait is WaitForSecondsRealtime rs) r.until = Time.realtimeSinceStartup + rs.seconds;
		}

		internal void RunCoroutines()
		{
			foreach (var r in routines.ToList())
			{
				if (r.stopped || r.frame == Time.frameCount || !gameObject.activeInHierarchy) continue;
				if (r.wait is WaitForSeconds && Time.time < r.until - 1e-4f) continue;
				if (r.wait is WaitForSecondsRealtime && Time.realtimeSinceStartup < r.until - 1e-4f) continue;
				Step(r);
			}
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForSecondsRealtime
	{
		internal float seconds;
		public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
	}
}
