// Stand-in for the Unity engine (4.x API): the built-in components, each holding its state and doing
// the plainest honest version of the engine's work (physics moves and overlaps boxes, audio keeps
// what would play, the camera projects by perspective).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool useGravity = true, isKinematic, detectCollisions = true;
		public float mass = 1, drag, angularDrag = 0.05f;
		public void AddForce(Vector3 force) { velocity += force / mass * Engine.fixedStep; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void Sleep() { velocity = Vector3.zero; }
		public void WakeUp() { }
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Rigidbody attachedRigidbody
		{
			get { for (var t = transform; t != null; t = t.parent) { var r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; }
		}
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero, size = Vector3.one;
		// the box in the world, from the object's position and scale (rotation left aside)
		public override Bounds bounds
		{
			get
			{
				var s = transform.lossyScale;
				return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)));
			}
		}
	}

	public class ContactPoint { public Vector3 point, normal; }

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		public Vector3 relativeVelocity { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<long> touching = new HashSet<long>();

		internal static void Step(float dt)
		{
			var live = Engine.LiveObjects().ToList();
			foreach (var r in live.SelectMany(g => g.components).OfType<Rigidbody>())
			{
				if (r.isKinematic) continue;
				if (r.useGravity) r.velocity += gravity * dt;
				r.transform.position += r.velocity * dt;
			}
			var colliders = live.SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled).ToList();
			var boxes = colliders.Select(c => c.bounds).ToArray();
			var bodies = colliders.Select(c => c.attachedRigidbody).ToArray();
			var now = new HashSet<long>();
			var events = new List<Action>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					if (bodies[i] == null && bodies[j] == null) continue;
					if (bodies[i] != null && bodies[i] == bodies[j]) continue;
					if (!boxes[i].Intersects(boxes[j])) continue;
					long key = Key(colliders[i], colliders[j]);
					now.Add(key);
					if (touching.Contains(key)) continue;
					Collider a = colliders[i], b = colliders[j];
					if (a.isTrigger || b.isTrigger)
						events.Add(() => { Tell(a, "OnTriggerEnter", b); Tell(b, "OnTriggerEnter", a); });
					else
					{
						var va = bodies[i] != null ? bodies[i].velocity : Vector3.zero;
						var vb = bodies[j] != null ? bodies[j].velocity : Vector3.zero;
						var point = new ContactPoint { point = (boxes[i].center + boxes[j].center) * 0.5f };
						events.Add(() =>
						{
							Tell(a, "OnCollisionEnter", new Collision { collider = b, relativeVelocity = va - vb, contacts = new[] { point } });
							Tell(b, "OnCollisionEnter", new Collision { collider = a, relativeVelocity = vb - va, contacts = new[] { point } });
						});
					}
				}
			touching = now;
			foreach (var e in events) e();
		}

		static long Key(Collider a, Collider b)
		{
			long x = System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(a), y = System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(b);
			return x < y ? (x << 32) | y : (y << 32) | x;
		}

		// the message goes to the collider's object, and to its rigidbody's object where that is another one
		static void Tell(Collider c, string message, object arg)
		{
			if (c.destroyed || c.gameObject.destroyed) return;
			c.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			var body = c.attachedRigidbody;
			if (body != null && body.gameObject != c.gameObject) body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true, mute;
		public float volume = 1, pitch = 1, minDistance = 1, maxDistance = 500;
		public bool isPlaying { get; private set; }
		/// <summary>The clips played once, newest last: what a listener would have heard.</summary>
		public readonly List<AudioClip> oneShots = new List<AudioClip>();
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1); }
		public void PlayOneShot(AudioClip c, float volumeScale)
		{
			oneShots.Add(c);
			if (c != null && enabled) Engine.Print("sound " + c.name + " once on " + name);
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
		public static bool pause;
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public string name = string.Empty;
		public Color color = Color.white;
		public Shader shader;
		public Material() { }
		public Material(Material m) { name = m.name; color = m.color; shader = m.shader; foreach (var p in m.textures) textures[p.Key] = p.Value; }
		public Material(Shader s) { shader = s; }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetTexture(string property, Texture t) { textures[property] = t; }
		public Texture GetTexture(string property) { Texture t; return textures.TryGetValue(property, out t) ? t : null; }
		public void SetColor(string property, Color c) { if (property == "_Color") color = c; }
	}

	public class Renderer : Component
	{
		public bool enabled = true, castShadows, receiveShadows;
		Material[] mats = new[] { new Material() };
		public Material material { get { return mats.Length > 0 ? mats[0] : null; } set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; } }
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] materials { get { return mats; } set { mats = value; } }
		public Material[] sharedMaterials { get { return mats; } set { mats = value; } }
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	}
	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, depth, aspect = 800f / 1280f;
		public Color backgroundColor = Color.black;
		public static Camera main
		{
			get { var g = GameObject.FindGameObjectWithTag("MainCamera"); return g != null ? g.GetComponent<Camera>() : null; }
		}
		public float pixelWidth { get { return Screen.width; } }
		public float pixelHeight { get { return Screen.height; } }

		// perspective projection: x right, y up from the bottom left corner, z the distance along the view
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float f = Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			if (Math.Abs(local.z) < 1e-5f) local.z = 1e-5f;
			return new Vector3(Screen.width / 2f + local.x * f / local.z, Screen.height / 2f + local.y * f / local.z, local.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			var s = WorldToScreenPoint(p);
			return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			float f = Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			var local = new Vector3((s.x - Screen.width / 2f) * s.z / f, (s.y - Screen.height / 2f) * s.z / f, s.z);
			return transform.position + transform.rotation * local;
		}
	}

	public class Skybox : Behaviour { public Material material; }

	public enum LightType { Spot, Directional, Point }
	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1, range = 10;
		public LightType type = LightType.Point;
	}

	public class AnimationState { public string name; public float speed = 1, time; public WrapMode wrapMode; }
	public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing { get; private set; }
		public WrapMode wrapMode;
		public bool isPlaying { get { return playing != null; } }
		public AnimationState this[string name]
		{
			get { AnimationState s; if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name }; return s; }
		}
		public bool Play() { playing = playing ?? "default"; return true; }
		public bool Play(string name) { playing = name; return true; }
		public void CrossFade(string name) { playing = name; }
		public void Stop() { playing = null; }
		public bool IsPlaying(string name) { return playing == name; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool enableEmission = true, loop = true, playOnAwake = true;
		public float emissionRate = 10, startSpeed = 5, startSize = 1, startLifetime = 1;
		public Color startColor = Color.white;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void Clear() { }
		public void Emit(int count) { }
	}
}
