// Stands in for Unity (not on these machines): textures, movies, renderers, colliders, particles, animation,
// cameras and sound. Nothing is drawn or heard; a sound that plays is reported by its clip's name.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Font : Object {
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		private Color[] pixels;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}

		public void SetPixels(Color[] colors) => pixels = colors;
		public Color GetPixel(int x, int y) => pixels[y * width + x];
		public void Apply() {
		}
	}

	// Plays for its duration in game time.
	public class MovieTexture : Texture {
		public float duration;
		private float startTime;
		private bool stopped = true;

		public void Play() {
			startTime = Time.time;
			stopped = false;
		}

		public void Stop() => stopped = true;
		public bool isPlaying => !stopped && Time.time - startTime < duration;
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Renderer : Behaviour {
		public Material material = new Material();
	}

	public class Collider : Behaviour {
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		// Separating axis test of the two boxes in the world.
		internal bool overlaps(BoxCollider other) {
			Quaternion ra = transform.rotation, rb = other.transform.rotation;
			Vector3 d = other.transform.position + rb * other.center - transform.position - ra * center;
			if (d.magnitude > (size.magnitude + other.size.magnitude) / 2)
				return false;
			Vector3[] a = axes(ra), b = axes(rb);
			var tests = new List<Vector3>(a);
			tests.AddRange(b);
			foreach (Vector3 u in a)
				foreach (Vector3 v in b)
					tests.Add(Vector3.Cross(u, v));
			foreach (Vector3 l in tests)
				if (Math.Abs(Vector3.Dot(d, l)) > extent(a, size, l) + extent(b, other.size, l))
					return false;
			return true;
		}

		private static Vector3[] axes(Quaternion r) => new[] { r * new Vector3(1, 0, 0), r * new Vector3(0, 1, 0), r * new Vector3(0, 0, 1) };

		private static float extent(Vector3[] axes, Vector3 size, Vector3 l) =>
			(Math.Abs(Vector3.Dot(axes[0], l)) * size.x + Math.Abs(Vector3.Dot(axes[1], l)) * size.y + Math.Abs(Vector3.Dot(axes[2], l)) * size.z) / 2;
	}

	/// <summary>
	/// This Rigidbody does nothing but mark a body for Engine's trigger test, unlike Unity's, which
	/// moves its object under gravity and collisions.
	/// </summary>
	public class Rigidbody : Component {
	}

	public class ParticleSystem : Component {
		public int particleCount;
		/// <summary>
		/// Emit only adds to particleCount, which never falls here, while Unity's particleCount
		/// drops as particles die.
		/// </summary>
		public void Emit(int count) => particleCount += count;
	}

	public class Animation : Behaviour {
		private string playing;
		public void Blend(string animation) => playing = animation;
		public bool IsPlaying(string animation) => playing == animation;
	}

	public class Camera : Behaviour {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public void PlayOneShot(AudioClip sound) => Engine.sounds.Add(sound.name);
		public void Play() => Engine.sounds.Add(clip.name);
	}
}
