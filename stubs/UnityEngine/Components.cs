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
		public Vector3 velocity;
		public bool useGravity = true, isKinematic;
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

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<long> touching = new HashSet<long>();
		internal static void Reset() { touching = new HashSet<long>(); }

		/// <summary>
		/// This stub only moves bodies and sends the Enter messages once per new overlap. It
		/// neither pushes overlapping colliders apart nor sends the Stay or Exit messages that
		/// Unity sends.
		/// </summary>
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
						events.Add(() => { Tell(a, "OnCollisionEnter", new Collision { collider = b }); Tell(b, "OnCollisionEnter", new Collision { collider = a }); });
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
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1, minDistance = 1;
		public bool isPlaying { get; private set; }
		/// <summary>The clips played once, newest last: what a listener would have heard.</summary>
		public readonly List<AudioClip> oneShots = new List<AudioClip>();
		/// <summary>
		/// Here isPlaying stays true until Stop or Pause, even for a clip that is not looping,
		/// whereas in Unity it turns false when the clip ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1); }
		/// <summary>
		/// This stub ignores volumeScale.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volumeScale)
		{
			oneShots.Add(c);
			if (c != null && enabled) Engine.Print("sound " + c.name + " once on " + name);
		}
	}

	public class AudioListener : Behaviour
	{
	}

	public class Material
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Material() { }
		public Material(Material m) { foreach (var p in m.textures) textures[p.Key] = p.Value; }
		public Texture mainTexture { get { Texture t; return textures.TryGetValue("_MainTex", out t) ? t : null; } set { SetTexture("_MainTex", value); } }
		public void SetTexture(string property, Texture t) { textures[property] = t; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] mats = new[] { new Material() };
		public Material material { get { return mats.Length > 0 ? mats[0] : null; } set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; } }
		public Material[] materials { get { return mats; } set { mats = value; } }
	}
	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, farClipPlane = 1000;
		public static Camera main
		{
			get { var g = GameObject.FindGameObjectWithTag("MainCamera"); return g != null ? g.GetComponent<Camera>() : null; }
		}

		// perspective projection: x right, y up from the bottom left corner, z the distance along the view
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float f = Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			if (Math.Abs(local.z) < 1e-5f) local.z = 1e-5f;
			return new Vector3(Screen.width / 2f + local.x * f / local.z, Screen.height / 2f + local.y * f / local.z, local.z);
		}
	}

	public class Skybox : Behaviour { public Material material; }
	public class Light : Behaviour { }



	public class Animation : Behaviour
	{
		public string playing { get; private set; }
		/// <summary>
		/// Both overloads here return true and only record the name, even when no such clip exists,
		/// whereas Unity returns false when it cannot play.
		/// </summary>
		public bool Play() { playing = playing ?? "default"; return true; }
		public bool Play(string name) { playing = name; return true; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
