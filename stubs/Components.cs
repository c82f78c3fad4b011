// Stand-in for the Unity engine (UnityEngine): animation states, audio state, GUI elements,
// cameras, particles, trails, terrain, meshes and the render and quality settings. There is no
// renderer and no sound device: these hold their values, and sounds are written to the log.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default, Once, Loop }
	public enum QualityLevel { Fastest, Simple, Good }

	public class AnimationClip : Object
	{
		public float length = 1;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time;
		public WrapMode wrapMode;
		public int layer;
		public bool enabled;
	}

	/// <summary>
	/// States by name. Playing one stops the others on its layer; its time runs while it plays,
	/// and a state that does not loop stops at the end of its clip.
	/// </summary>
	public class Animation : Behaviour
	{
		private readonly List<AnimationState> states = new List<AnimationState>();
		private WrapMode pWrapMode;

		public WrapMode wrapMode
		{
			get => pWrapMode;
			set
			{
				pWrapMode = value;
				states.ForEach(s => s.wrapMode = value);
			}
		}

		public AnimationState this[string name] => states.Find(s => s.name == name);
		public bool isPlaying => states.Exists(s => s.enabled);

		public void AddClip(AnimationClip clip, string newName)
			=> states.Add(new AnimationState { name = newName, clip = clip, wrapMode = pWrapMode });

		/// <summary>Plays the first clip added.</summary>
		public void Play()
		{
			if (states.Count > 0) CrossFade(states[0].name);
		}

		/// <summary>There is no blending: the state plays at once.</summary>
		public void CrossFade(string animation)
		{
			AnimationState state = this[animation];
			if (state == null) return;
			states.FindAll(s => s != state && s.layer == state.layer).ForEach(Halt);
			state.enabled = true;
		}
		public void Stop() => states.ForEach(Halt);
		public void Rewind() => states.ForEach(s => s.time = 0);

		private static void Halt(AnimationState s)
		{
			s.enabled = false;
			s.time = 0;
		}

		internal void Advance(float dt)
		{
			foreach (AnimationState s in states.FindAll(s => s.enabled))
			{
				s.time += dt;
				if (s.wrapMode != WrapMode.Loop && s.time >= s.clip.length) Halt(s);
			}
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		private AudioClip pClip;
		public float volume = 1, pitch = 1;
		public bool loop;
		public bool isPlaying { get; private set; }

		/// <summary>A new clip stops the source.</summary>
		public AudioClip clip
		{
			get => pClip;
			set
			{
				if (value != pClip) isPlaying = false;
				pClip = value;
			}
		}

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip, float volumeScale) => Sound(clip);
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Sound(clip);
		private static void Sound(AudioClip clip) => Debug.Log("Sound " + (clip ? clip.name : "(none)"));
	}

	/// <summary>Its screen rectangle is its transform's position in screen fractions plus pixelInset.</summary>
	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

		public Rect GetScreenRect() => new Rect(transform.position.x * Screen.width + pixelInset.x,
			transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, farClipPlane = 1000;
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void Pause() => isPlaying = false;
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class TrailRenderer : Component
	{
		public float time = 5;
	}

	public class Terrain : Behaviour
	{
		public int lightmapIndex;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public int[] triangles;
		public Vector2[] uv, uv2;
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static float fogDensity;
	}

	public static class QualitySettings
	{
		public static QualityLevel currentLevel = QualityLevel.Good;
	}
}
