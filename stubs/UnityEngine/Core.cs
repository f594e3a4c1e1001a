// Stand-in for the Unity engine's object model (UnityEngine); not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public abstract class PropertyAttribute : Attribute { }

	public class Object {
		string _name = "";
		internal bool destroyed;
		public virtual string name { get { return _name; } set { _name = value; } }
		static bool Dead (Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator == (Object a, Object b) { return Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !Dead(o); }
		public override bool Equals (object o) { return o is Object u ? this == u : o == null && destroyed; }
		public override int GetHashCode () { return base.GetHashCode(); }
		public override string ToString () { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy (Object obj) { Destroy(obj, 0f); }
		public static void Destroy (Object obj, float t) { if (!Dead(obj)) Host.destroys.Add((obj, Time.time + t)); }
		public static void DestroyImmediate (Object obj) { Host.DestroyNow(obj); }
		/// <summary>
		/// Any object, child or not, is detached to the root and kept across scene loads; Unity
		/// applies this only to root objects and warns for a child.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) {
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			if (g != null) { g.transform.SetParent(null); g.kept = true; }
		}
		public static Object Instantiate (Object original) { return Cloner.Clone(original, null, null); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position, rotation); }
		public static T FindObjectOfType<T> () where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T> () where T : Object {
			return Host.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<T>()).ToArray();
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> comps = new List<Component>();
		internal bool kept, asset;
		bool _active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }
		public GameObject () : this("New Game Object") { }
		public GameObject (string name) {
			this.name = name;
			// Every object gets a RectTransform here, so casting any transform to RectTransform
			// succeeds, whereas Unity gives objects outside UI a plain Transform.
			transform = new RectTransform { gameObject = this };
			comps.Add(transform);
			Host.objects.Add(this);
		}
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy { get { return _active && !destroyed && !asset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value) {
			if (value == _active) return;
			bool was = activeInHierarchy;
			_active = value;
			if (was && !activeInHierarchy) Host.Sleep(this);
			else if (!was && activeInHierarchy) Host.Wake(this);
		}
		internal void SetActiveSilently (bool v) { _active = v; }
		/// <summary>
		/// Tags are compared as plain strings, so an undefined tag just gives false, while Unity
		/// reports an error for a tag missing from its tag list.
		/// </summary>
		public bool CompareTag (string t) { return tag == t; }
		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent (Type t) {
			Component c = AttachNew(t);
			if (c is Behaviour b && activeInHierarchy) Host.WakeOne(b);
			return c;
		}
		internal Component AttachNew (Type t) {
			Component c = (Component)Activator.CreateInstance(t, true);
			c.gameObject = this;
			comps.Add(c);
			return c;
		}
		public T GetComponent<T> () { return comps.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T> () { return comps.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T> (bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) {
			return Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.comps.OfType<T>()).ToArray();
		}
		internal IEnumerable<GameObject> Tree () {
			yield return this;
			foreach (Transform c in transform.children.ToArray()) foreach (GameObject g in c.gameObject.Tree()) yield return g;
		}
		public void SendMessage (string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		/// <summary>
		/// A missing receiver under RequireReceiver throws InvalidOperationException here, whereas
		/// Unity logs an error and carries on.
		/// </summary>
		public void SendMessage (string methodName, object value, SendMessageOptions options) {
			if (!Host.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				throw new InvalidOperationException("SendMessage " + methodName + " has no receiver on " + name);
		}
		public void BroadcastMessage (string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage (string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage (string methodName, object value) { BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage (string methodName, object value, SendMessageOptions options) {
			bool any = false;
			foreach (GameObject g in Tree().ToArray()) if (g == this || g.activeInHierarchy) any |= Host.Send(g, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver)
				throw new InvalidOperationException("BroadcastMessage " + methodName + " has no receiver on " + name);
		}
		/// <summary>
		/// Only the object's own name is matched; Unity also treats a name containing '/' as a path
		/// through the hierarchy, which this search never does.
		/// </summary>
		public static GameObject Find (string name) { return Host.Live().FirstOrDefault(g => g.activeInHierarchy && g.name == name); }
		public static GameObject FindGameObjectWithTag (string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Host.Live().Where(g => g.activeInHierarchy && g.tag == tag).ToArray(); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool CompareTag (string t) { return gameObject.tag == t; }
		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T> () { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T> (bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component {
		internal bool on = true, awoken, live, started;
		public bool enabled {
			get { return on; }
			set {
				if (value == on) return;
				on = value;
				if (!gameObject.activeInHierarchy) return;
				if (value) Host.WakeOne(this);
				else if (live) { live = false; Host.Call(this, "OnDisable"); }
			}
		}
		public bool isActiveAndEnabled { get { return on && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine c = new Coroutine { owner = this, it = routine };
			// An inactive owner only logs a warning and returns a coroutine already marked done;
			// Unity reports this case as an error.
			if (!gameObject.activeInHierarchy) { Debug.LogWarning("Coroutine couldn't be started: " + name + " is inactive"); c.done = true; return c; }
			Host.routines.Add(c);
			Host.Step(c);
			return c;
		}
		public void StopAllCoroutines () { foreach (Coroutine c in Host.routines.Where(r => r.owner == this).ToArray()) Host.Stop(c); }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds (float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner; internal IEnumerator it; internal object wait; internal int frame; internal float until; internal bool done;
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		Transform _parent;
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;
		public Transform parent { get { return _parent; } set { SetParent(value); } }
		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }
		public Transform Find (string n) {
			Transform t = this;
			foreach (string part in n.Split('/')) { t = t.children.FirstOrDefault(c => c.name == part); if (t == null) return null; }
			return t;
		}
		public Vector3 TransformPoint (Vector3 p) {
			Vector3 l = localPosition + localRotation * Vector3.Scale(localScale, p);
			return _parent == null ? l : _parent.TransformPoint(l);
		}
		public Vector3 InverseTransformPoint (Vector3 p) {
			Vector3 l = Quaternion.Inverse(localRotation) * ((_parent == null ? p : _parent.InverseTransformPoint(p)) - localPosition);
			Vector3 s = localScale;
			return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
		}
		public Vector3 TransformDirection (Vector3 d) { return rotation * d; }
		public Vector3 TransformDirection (float x, float y, float z) { return TransformDirection(new Vector3(x, y, z)); }
		public void SetParent (Transform p) { SetParent(p, true); }
		public void SetParent (Transform p, bool worldPositionStays) {
			if (p == _parent) return;
			Vector3 pos = position, sc = lossyScale; Quaternion rot = rotation;
			bool was = gameObject.activeInHierarchy;
			_parent?.children.Remove(this);
			_parent = p;
			p?.children.Add(this);
			if (worldPositionStays) {
				position = pos; rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(ps.x == 0 ? 0 : sc.x / ps.x, ps.y == 0 ? 0 : sc.y / ps.y, ps.z == 0 ? 0 : sc.z / ps.z);
			}
			bool now = gameObject.activeInHierarchy;
			if (was && !now) Host.Sleep(gameObject); else if (!was && now) Host.Wake(gameObject);
		}
		public void SetAsFirstSibling () { if (_parent != null) { _parent.children.Remove(this); _parent.children.Insert(0, this); } }
		public void SetAsLastSibling () { if (_parent != null) { _parent.children.Remove(this); _parent.children.Add(this); } }
		public int GetSiblingIndex () { return _parent == null ? 0 : _parent.children.IndexOf(this); }
		internal void Detach () { _parent?.children.Remove(this); _parent = null; }
	}

	public sealed class RectTransform : Transform {
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
		/// <summary>
		/// anchoredPosition simply mirrors the x and y of localPosition and ignores anchors and
		/// pivot, which Unity takes into account.
		/// </summary>
		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
	}

	static class Cloner {
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly stubs = typeof(Object).Assembly;

		internal static Object Clone (Object original, Vector3? pos, Quaternion? rot) {
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			if (!(original is GameObject) && !(original is Component)) {
				Object a = (Object)Activator.CreateInstance(original.GetType(), true);
				Fill(original, a, null);
				a.name = original.name + "(Clone)";
				return a;
			}
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			GameObject dst = Build(src, map);
			dst.name = src.name + "(Clone)";
			foreach (var kv in map.ToArray()) if (kv.Key is Component c && !(c is Transform)) Fill(c, (Component)kv.Value, map);
			dst.transform.position = pos ?? src.transform.position;
			dst.transform.rotation = rot ?? src.transform.rotation;
			Host.Wake(dst);
			return (Object)map[original];
		}

		static GameObject Build (GameObject src, Dictionary<object, object> map) {
			GameObject g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			g.SetActiveSilently(src.activeSelf);
			map[src] = g;
			Transform s = src.transform, d = g.transform;
			map[s] = d;
			d.localPosition = s.localPosition; d.localRotation = s.localRotation; d.localScale = s.localScale;
			((RectTransform)d).sizeDelta = ((RectTransform)s).sizeDelta;
			foreach (Component c in src.comps) if (!(c is Transform)) {
				Component n = g.AttachNew(c.GetType());
				map[c] = n;
				if (c is Behaviour b) ((Behaviour)n).on = b.on;
			}
			foreach (Transform ch in s.children) Build(ch.gameObject, map).transform.SetParent(d, false);
			return g;
		}

		static void Fill (object src, object dst, Dictionary<object, object> map) {
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType) {
				bool mine = t.Assembly == stubs;
				foreach (FieldInfo f in t.GetFields(All)) {
					if (f.IsDefined(typeof(NonSerializedAttribute)) || (!mine && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))))) continue;
					if (!mine && !Serializable(f.FieldType)) continue;
					f.SetValue(dst, Copy(f.GetValue(src), map, mine));
				}
			}
		}

		static bool Serializable (Type t) {
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsValueType) return t.Assembly == stubs || t.IsDefined(typeof(SerializableAttribute), false);
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.Assembly != typeof(object).Assembly && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
		}

		static object Copy (object v, Dictionary<object, object> map, bool mine) {
			Type vt = v?.GetType();
			// primitives, enums and the engine's own values stay; a serializable struct of the game's is copied field by field
			if (v == null || v is string || (vt.IsValueType && (vt.IsPrimitive || vt.IsEnum || vt.Assembly == stubs || vt.Assembly == typeof(object).Assembly))) return v;
			if (v is Object o) return map != null && map.TryGetValue(o, out object m) ? m : o;
			if (v is Array a) {
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map, mine), i);
				return n;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>)) {
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) n.Add(Copy(e, map, mine));
				return n;
			}
			if (!Serializable(v.GetType())) return mine ? v : null;
			object c = Activator.CreateInstance(v.GetType(), true);
			Fill(v, c, map);
			return c;
		}
	}
}
