// Stand-in for the Unity engine's visual parts (Camera, renderers, Material, Sprite, ParticleSystem,
// Animator, Collider2D): they hold values and report what a player would see through
// EngineHost.Emit; nothing is drawn; not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		public Material () { }
		public Material (Material source) { _name = source.name; color = source.color; }
	}

	public class Sprite : Object { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float orthographicSize = 5f;
		public bool orthographic = true;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// The first active camera tagged MainCamera, else any active camera.
		public static Camera main {
			get {
				Camera any = null;
				foreach (GameObject go in EngineHost.LiveObjects ()) {
					if (!go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera> ();
					if ((object)c == null || !c.enabled) continue;
					if (go.tag == "MainCamera") return c;
					// Falling back to an untagged camera differs from Unity, whose Camera.main
					// gives null when no enabled camera is tagged MainCamera.
					if ((object)any == null) any = c;
				}
				return any;
			}
		}

		// An orthographic view of height 2 * orthographicSize centred on the camera.
		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			// The orthographic formula is used even when orthographic is false; Unity projects
			// through fieldOfView for a perspective camera.
			Vector3 c = transform.position;
			return new Vector3 (c.x + (p.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect, c.y + (p.y / Screen.height - 0.5f) * 2f * orthographicSize, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint (Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3 (((w.x - c.x) / (2f * orthographicSize * aspect) + 0.5f) * Screen.width, ((w.y - c.y) / (2f * orthographicSize) + 0.5f) * Screen.height, w.z - c.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public int sortingOrder;
		public string sortingLayerName = "Default";
		internal Vector3 m_BoundsSize = Vector3.one;
		// Centred on the object; the size is whatever was set.
		public Bounds bounds { get { return new Bounds (transform.position, m_BoundsSize); } set { m_BoundsSize = value.size; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer
	{
		public float time = 5f;
		public void Clear () { }
	}

	public class Collider2D : Behaviour { }

	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position;
			public float startLifetime;
			public float remainingLifetime { get; set; }
		}

		public struct CollisionModule
		{
			internal ParticleSystem m_System;
			public bool enabled { get { return m_System.m_CollisionEnabled; } set { m_System.m_CollisionEnabled = value; } }
			public void SetPlane (int index, Transform transform) { m_System.m_Planes [index] = transform; }
			public Transform GetPlane (int index) { Transform t; return m_System.m_Planes.TryGetValue (index, out t) ? t : null; }
		}

		public int maxParticles = 1000;
		public float startLifetime = 5f;
		internal bool m_CollisionEnabled;
		internal Dictionary<int, Transform> m_Planes = new Dictionary<int, Transform> ();
		List<Particle> m_Particles = new List<Particle> ();
		bool m_Playing;

		public CollisionModule collision { get { return new CollisionModule { m_System = this }; } }
		public bool isPlaying { get { return m_Playing; } }
		public int particleCount { get { return m_Particles.Count; } }

		public void Play () { m_Playing = true; Report ("play"); }
		public void Stop () { m_Playing = false; Report ("stop"); }
		public void Clear () { m_Particles.Clear (); Report ("clear"); }
		/// <summary>
		/// Nothing moves or ages these particles, so they stay until Clear or SetParticles; in
		/// Unity the simulation moves them each frame and removes them when their lifetime runs
		/// out.
		/// </summary>
		public void Emit (int count)
		{
			for (int i = 0; i < count && m_Particles.Count < maxParticles; i++)
				m_Particles.Add (new Particle { position = transform.position, startLifetime = startLifetime, remainingLifetime = startLifetime });
			Report ("emit " + count);
		}
		public int GetParticles (Particle[] particles)
		{
			int n = System.Math.Min (particles.Length, m_Particles.Count);
			for (int i = 0; i < n; i++) particles [i] = m_Particles [i];
			return n;
		}
		// Particles set with no lifetime left are gone.
		public void SetParticles (Particle[] particles, int size)
		{
			m_Particles.Clear ();
			for (int i = 0; i < size && i < particles.Length; i++)
				if (particles [i].remainingLifetime > 0) m_Particles.Add (particles [i]);
		}

		void Report (string what) { if (gameObject.activeInHierarchy && !gameObject._asset) EngineHost.Emit ("particles " + name + ": " + what); }
	}

	public class Animator : Behaviour
	{
		public void SetTrigger (string name)
		{
			if (isActiveAndEnabled) EngineHost.Emit ("anim " + this.name + ": " + name);
		}
	}
}
