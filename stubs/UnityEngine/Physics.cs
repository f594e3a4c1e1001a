// Stand-in for the Unity engine's physics, camera, rendering components and assets (UnityEngine); not the real engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Collider : Component {
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal void Box (out Vector3 min, out Vector3 max) {
			Vector3 c = transform.position + center, h = Vector3.Scale(size, transform.lossyScale) / 2f;
			h = new Vector3(Mathf.Abs(h.x), Mathf.Abs(h.y), Mathf.Abs(h.z));
			min = c - h; max = c + h;
		}
		internal bool Contains (Vector3 p) {
			Box(out Vector3 a, out Vector3 b);
			return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
		}
	}

	public sealed class Rigidbody : Component {
		public Vector3 velocity { get; set; }
		[NonSerialized] internal HashSet<Collider> inside = new HashSet<Collider>();
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint (float d) { return origin + direction * d; }
	}

	public struct RaycastHit {
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics {
		static BoxCollider[] Boxes () { return Host.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<BoxCollider>()).ToArray(); }
		public static bool Raycast (Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo); }
		/// <summary>
		/// Only active BoxColliders are tested, as boxes aligned to the world axes built from
		/// position, center and lossyScale, with rotation ignored. Unity tests every collider type
		/// and accounts for rotation.
		/// </summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = float.PositiveInfinity;
			foreach (BoxCollider c in Boxes()) {
				c.Box(out Vector3 min, out Vector3 max);
				float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++) {
					float o = i == 0 ? origin.x : i == 1 ? origin.y : origin.z, v = i == 0 ? d.x : i == 1 ? d.y : d.z;
					float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
					if (Math.Abs(v) < 1e-8f) { miss = o < lo || o > hi; continue; }
					float a = (lo - o) / v, b = (hi - o) / v;
					if (a > b) { float s = a; a = b; b = s; }
					t0 = Math.Max(t0, a); t1 = Math.Min(t1, b);
				}
				if (miss || t0 > t1 || t0 < 0 || t0 >= best) continue;
				best = t0;
				hitInfo = new RaycastHit { point = origin + d * t0, distance = t0, collider = c };
			}
			return hitInfo.collider != null;
		}
		/// <summary>
		/// Tests only the rigidbody's position point against each box and ignores isTrigger. Unity
		/// sends OnTriggerEnter only when one of the two colliders is a trigger, and it uses the
		/// full collider shapes.
		/// </summary>
		internal static void Move () {
			foreach (Rigidbody rb in Host.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<Rigidbody>()).ToArray()) {
				if (rb.destroyed || !rb.gameObject.activeInHierarchy) continue;
				rb.transform.position += rb.velocity * Time.deltaTime;
				Vector3 p = rb.transform.position;
				Collider own = rb.GetComponent<Collider>();
				foreach (BoxCollider c in Boxes()) {
					if (c.gameObject == rb.gameObject || rb.destroyed || c.destroyed) continue;
					if (!c.Contains(p)) { rb.inside.Remove(c); continue; }
					if (!rb.inside.Add(c)) continue;
					Host.Send(rb.gameObject, "OnTriggerEnter", c);
					if (!c.destroyed) Host.Send(c.gameObject, "OnTriggerEnter", own);
				}
			}
		}
	}

	public sealed class Camera : Behaviour {
		public float orthographicSize = 5f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public static Camera main {
			get { return Host.Live().Where(g => g.activeInHierarchy && g.tag == "MainCamera").SelectMany(g => g.comps.OfType<Camera>()).FirstOrDefault(c => c.enabled); }
		}
		/// <summary>
		/// Always maps as an orthographic camera facing +z and ignores camera rotation. Unity also
		/// handles perspective cameras and rotated views.
		/// </summary>
		public Vector3 ViewportToWorldPoint (Vector3 v) {
			return transform.position + new Vector3((v.x - .5f) * 2f * orthographicSize * aspect, (v.y - .5f) * 2f * orthographicSize, v.z);
		}
		public Vector3 WorldToViewportPoint (Vector3 w) {
			Vector3 d = w - transform.position;
			return new Vector3(d.x / (2f * orthographicSize * aspect) + .5f, d.y / (2f * orthographicSize) + .5f, d.z);
		}
		public Vector3 ScreenToWorldPoint (Vector3 p) { return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z)); }
		public Vector3 WorldToScreenPoint (Vector3 w) { Vector3 v = WorldToViewportPoint(w); return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
		public Ray ScreenPointToRay (Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward); }
	}

	public sealed class Canvas : Behaviour {
		public bool pixelPerfect { get; set; }
	}

	public class Renderer : Component {
		public int lightmapIndex { get; set; } = -1;
		public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1, 1, 0, 0);
	}

	public class Animator : Behaviour {
		public string playedState { get; private set; }
		public float playedTime { get; private set; }
		/// <summary>
		/// Only records the state name and time; unlike Unity, no state is played.
		/// </summary>
		public void Play (string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { playedState = stateName; playedTime = normalizedTime; }
	}

	public class Texture : Object {
		public int width { get; protected set; }
		public int height { get; protected set; }
	}
	public class Texture2D : Texture {
		Texture2D () { }
		public Texture2D (int width, int height) { this.width = width; this.height = height; }
	}
	public sealed class Sprite : Object {
		public Rect rect { get; private set; }
		public Texture2D texture { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; } = 100f;
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) {
			return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture == null ? "" : texture.name };
		}
	}
	public class Material : Object { }
	public sealed class AudioClip : Object { }
	public class TextAsset : Object {
		public string text { get; private set; }
		public TextAsset () : this("") { }
		public TextAsset (string text) { this.text = text; }
		public override string ToString () { return text; }
	}
}
