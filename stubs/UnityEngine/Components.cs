// Stand-in for Unity's UnityEngine components and assets (not Unity's code): renderers, materials,
// sprites, the animator, the camera, audio, the 2D bodies and colliders. Behaviour, not pixels.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		private readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		private readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

		public Material(string name) { this.name = name; }
		public Material(Material source)
		{
			name = source == null ? "Default" : source.name;
			if (source == null) return;
			color = source.color;
			offsets = new Dictionary<string, Vector2>(source.offsets);
			scales = new Dictionary<string, Vector2>(source.scales);
		}

		public Vector2 GetTextureOffset(string property)
		{
			Vector2 offset;
			return offsets.TryGetValue(property, out offset) ? offset : Vector2.zero;
		}
		public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
		public void SetTextureScale(string property, Vector2 scale) { scales[property] = scale; }
	}

	/// <summary>As in Unity, reading material gives this renderer its own copy of the shared one.</summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		[NonSerialized] private bool ownMaterial;
		public Material material
		{
			get
			{
				if (!ownMaterial) sharedMaterial = new Material(sharedMaterial);
				ownMaterial = true;
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownMaterial = false; }
		}
	}

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TrailRenderer : Renderer { }

	/// <summary>Keeps the bools and triggers set.</summary>
	public class Animator : Component
	{
		public readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetTrigger(string name) { parameters[name] = true; }
	}

	/// <summary>The pointer is in world units, so a screen point is already a world point.</summary>
	public class Camera : Component
	{
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public static class AudioSource
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Console.WriteLine("Audio: clip " + clip.name); }
	}

	/// <summary>Mass 1: a force acts for one 0.02 s step; drag slows the body each step until it stops.</summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float drag;
		public void AddForce(Vector2 force) { velocity = velocity + force * 0.02f; }
	}

	public abstract class Collider2D : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		internal abstract Vector2 HalfSize();
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override Vector2 HalfSize() { return size * 0.5f; }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override Vector2 HalfSize() { return new Vector2(radius, radius); }
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	/// <summary>Editor-only drawing: never called while the game runs.</summary>
	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
}
