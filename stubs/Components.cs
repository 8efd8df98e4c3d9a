// Stand-in for Unity's built-in components and assets (Animator, AudioSource, Camera, Light, renderers, colliders,
// Sprite, TextAsset) and for Physics/Physics2D raycasts against the scene's box colliders. Nothing is drawn.
using System;
using System.Linq;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) => state == name;
	}

	public class Animator : Behaviour
	{
		public string state = "";
		public string trigger;
		public void Play(string stateName) => state = stateName;
		public void SetTrigger(string name) => trigger = name;
		/// <summary>
		/// layerIndex is ignored here: every layer reports the one state set by Play, while Unity
		/// keeps a state for each layer.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public int oneShots;
		double playedAt = double.MinValue;
		public void Play() => playedAt = Time.time;
		/// <summary>
		/// This only counts calls and ignores the clip, whereas Unity plays the given clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip) => oneShots++;
		public bool isPlaying => clip != null && Time.time < playedAt + clip.length;
		public float time => isPlaying ? (float)(Time.time - playedAt) : 0f;
	}

	public class Camera : Behaviour
	{
		public static Camera main => Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class Material : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>
		/// This is a plain field; Unity's material getter gives each renderer its own instance of
		/// the shared material.
		/// </summary>
		public Material material;
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() => isPlaying = true;
	}

	public class Sprite : Object { }

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>A box in the object's local space (a MeshCollider is given one by the scene).</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class BoxCollider : Collider { }
	public class MeshCollider : Collider { }

	public class BoxCollider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Vector3 point;
		public float distance;
	}

	public struct RaycastHit2D
	{
		public BoxCollider2D collider;
		public Transform transform;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			Vector3 dir = direction.normalized;
			foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy))
				foreach (Collider c in g.components.OfType<Collider>().Where(c => c.enabled))
				{
					Transform t = g.transform;
					Vector3 p = t.InverseTransformPoint(origin) - c.center;
					Vector3 d = t.InverseTransformPoint(origin + dir) - c.center - p;
					float near = Entry(new[] { p.x, p.y, p.z }, new[] { d.x, d.y, d.z }, new[] { c.size.x, c.size.y, c.size.z });
					if (near >= 0 && near <= distance && near < hit.distance)
						hit = new RaycastHit { transform = t, point = origin + dir * near, distance = near };
				}
			return hit.transform != null;
		}

		/// <summary>The ray's entry into a box centred at zero (slab test), or -1 if it misses or starts inside.</summary>
		internal static float Entry(float[] p, float[] d, float[] size)
		{
			float near = float.MinValue, far = float.MaxValue;
			for (int i = 0; i < p.Length; i++)
			{
				float half = Math.Abs(size[i]) / 2;
				if (Math.Abs(d[i]) < 1e-9f) { if (Math.Abs(p[i]) > half) return -1; continue; }
				float a = (-half - p[i]) / d[i], b = (half - p[i]) / d[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			return near <= far && near >= 0 ? near : -1;
		}
	}

	public static class Physics2D
	{
		/// <summary>The nearest enabled 2D box (screen space, centred on its object) along the ray or under its start.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			var hit = new RaycastHit2D();
			float best = float.MaxValue;
			foreach (BoxCollider2D c in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider2D>()).Where(c => c.enabled))
			{
				Vector3 centre = c.transform.position;
				float[] p = { origin.x - centre.x, origin.y - centre.y }, size = { c.size.x, c.size.y };
				bool inside = Math.Abs(p[0]) <= size[0] / 2 && Math.Abs(p[1]) <= size[1] / 2;
				float near = inside ? 0 : Physics.Entry(p, new[] { direction.x, direction.y }, size);
				if (near >= 0 && near < best) { best = near; hit = new RaycastHit2D { collider = c, transform = c.transform }; }
			}
			return hit;
		}
	}
}
