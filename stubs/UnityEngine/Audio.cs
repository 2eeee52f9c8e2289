// Stand-in for the game engine's UnityEngine API (sound, animation, particles, rendering): plain state only, no sound
// and no drawing; a "[sound] ..." log line where a sound would play. Animation.AddClip(name, length) is a host hook:
// a clip plays for its length in scaled time (an unknown name for 0 s).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AudioVelocityUpdateMode { Auto, Fixed, Dynamic }
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AudioClip : Object
	{
		[NonSerialized] float mLength;
		public AudioClip(string name, float length) { this.name = name; mLength = length; }
		public float length { get { return mLength; } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, minDistance = 1f, maxDistance = 500f, dopplerLevel = 1f;
		public bool loop, mute, playOnAwake = true;
		public AudioVelocityUpdateMode velocityUpdateMode;
		public AudioRolloffMode rolloffMode;
		[NonSerialized] float mEnd = -1f;

		public bool isPlaying { get { return clip != null && mEnd >= 0f && (loop || Time.unscaledTime < mEnd); } }

		public void Play()
		{
			if (clip == null) return;
			mEnd = Time.unscaledTime + clip.length / Math.Max(Math.Abs(pitch), 0.01f);
			Debug.Log("[sound] " + clip.name + (loop ? " (loop)" : ""));
		}

		public void Stop() { mEnd = -1f; }
		/// <summary>
		/// Pause is the same as Stop here and keeps no position, whereas Unity's Pause lets
		/// playback resume where it left off.
		/// </summary>
		public void Pause() { mEnd = -1f; }

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			if (clip != null) Debug.Log("[sound] " + clip.name);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			if (clip != null) Debug.Log("[sound] " + clip.name);
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		Dictionary<string, float> clips = new Dictionary<string, float>();
		[NonSerialized] string mPlaying;
		[NonSerialized] float mEnd;

		// Host hook: a clip this component can play and its length in seconds.
		public void AddClip(string name, float length) { clips[name] = length; }

		public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip.length; }

		public int GetClipCount() { return clips.Count; }

		public bool Play() { return clip != null && Play(clip.name); }

		/// <summary>
		/// Returns true even for an unknown name, whereas Unity's Play returns false when it has no
		/// such clip.
		/// </summary>
		public bool Play(string animation)
		{
			float length;
			if (!clips.TryGetValue(animation, out length)) length = clip != null && clip.name == animation ? clip.length : 0f;
			mPlaying = animation;
			mEnd = Time.time + length;
			return true;
		}

		public void CrossFade(string animation) { Play(animation); }
		/// <summary>
		/// fadeLength is ignored and the clip switches at once, with no fade as in Unity.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		public bool IsPlaying(string name) { return mPlaying == name && (wrapMode == WrapMode.Loop || Time.time < mEnd); }

		public bool isPlaying { get { return mPlaying != null && IsPlaying(mPlaying); } }

		public void Stop() { mPlaying = null; }
		public void Stop(string name) { if (mPlaying == name) mPlaying = null; }
	}

	public class ParticleSystem : Component
	{
		[NonSerialized] bool mPlaying;
		public bool playOnAwake = true, loop = true;
		public float duration = 5f;
		public bool isPlaying { get { return mPlaying; } }
		public bool isStopped { get { return !mPlaying; } }
		public bool isPaused { get { return false; } }
		public void Play() { mPlaying = true; }
		public void Play(bool withChildren) { mPlaying = true; }
		public void Stop() { mPlaying = false; }
		public void Stop(bool withChildren) { mPlaying = false; }
		public void Clear() { }
		public void Emit(int count) { }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Never gives null here, even for a name Unity would not find, where Unity returns null.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
		public Color color = Color.white;
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { name = source.name; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale; color = source.color; shader = source.shader; }
	}

	public class Renderer : Component
	{
		bool mEnabled = true;
		Material mMaterial;
		public Material material { get { return mMaterial ?? (mMaterial = new Material((Shader)null)); } set { mMaterial = value; } }
		/// <summary>
		/// Both properties are one object here; in Unity reading material makes a copy for this
		/// renderer.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }
		public bool isVisible { get { return mEnabled && gameObject.activeInHierarchy; } }

		// No mesh here: the bounds of a collider on the same object, else of a unit cube under the transform.
		public Bounds bounds
		{
			get
			{
				Collider c = GetComponent<Collider>();
				if (c != null) return c.bounds;
				var b = new Bounds(transform.position, Vector3.zero);
				for (int i = 0; i < 8; i++) b.Encapsulate(transform.TransformPoint(new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f)));
				return b;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer { }
}
