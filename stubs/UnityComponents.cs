// Stand-in for the Unity engine's built-in components and assets (namespace UnityEngine). Nothing is
// drawn or heard: each keeps the values the scripts set and remembers what it played.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AnimationClip : Object { }
	public class AudioClip : Object { }
	public class LightProbes : Object { }

	public class Material
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public override string ToString() { return "color " + color + ", texture " + (mainTexture ? mainTexture.name : "none"); }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}
	public class BoxCollider : Collider { }
	public class MeshCollider : Collider { }

	public class LightmapData
	{
		public Texture2D lightmapFar;
	}

	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps;
		public static LightProbes lightProbes;
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5, fieldOfView = 60;

		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get { return EngineHost.components.OfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera" && c.enabled && c.gameObject.activeInHierarchy); }
		}

		/// <summary>A plain perspective projection onto the whole screen, in pixels from its bottom
		/// left; z is the depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (point - transform.position);
			float focal = Screen.height / 2 / (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector3(Screen.width / 2 + p.x * focal / p.z, Screen.height / 2 + p.y * focal / p.z, p.z);
		}
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public string playing;
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

		public bool isPlaying { get { return playing != null; } }
		public void AddClip(AnimationClip added, string name) { clips[name] = added; }
		public bool Play() { return Play(clip ? clip.name : null); }
		public bool Play(string name)
		{
			if (name == null || (!clips.ContainsKey(name) && !(clip && clip.name == name))) return false;
			playing = name;
			return true;
		}
		public void Stop() { playing = null; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play(bool withChildren = true) { isPlaying = true; }
	}

	/// <summary>A device stand-in: remembers what it played.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip, lastPlayed;
		public bool mute, loop, isPlaying;
		public int plays;
		public void Play()
		{
			isPlaying = true;
			PlayOneShot(clip);
		}
		public void PlayOneShot(AudioClip shot)
		{
			lastPlayed = shot;
			plays++;
		}
	}
}
