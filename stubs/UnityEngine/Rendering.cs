// Stand-in for UnityEngine's renderers, materials, textures, particles, line renderers, cloth, text assets and
// audio: they hold what is set on them and draw or sound nothing. AudioSource remembers the clips it played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class TextAsset : Object
	{
		public string text;
		public TextAsset(string text) { this.text = text; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; textures = new Dictionary<string, Texture>(source.textures); }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		bool instanced;
		public Material sharedMaterial { get { return shared; } set { shared = value; instanced = false; } }
		// like Unity, reading .material gives this renderer its own copy of the shared material
		public Material material
		{
			get
			{
				if (!instanced) { shared = shared == null ? new Material() : new Material(shared); instanced = true; }
				return shared;
			}
			set { shared = value; instanced = true; }
		}
		internal override Component CloneComponent()
		{
			Renderer r = (Renderer)base.CloneComponent();
			r.instanced = false;
			return r;
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public List<Vector3> positions = new List<Vector3>();
		public void SetVertexCount(int count)
		{
			while (positions.Count < count) positions.Add(Vector3.zero);
			if (positions.Count > count) positions.RemoveRange(count, positions.Count - count);
		}
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public class InteractiveCloth : Component
	{
		public bool enabled = true;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying;
		// what it was asked to play, in order
		public List<string> played = new List<string>();
		public void Play()
		{
			isPlaying = clip != null;
			if (clip != null) played.Add(clip.name);
		}
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip oneShot) { if (oneShot != null) played.Add(oneShot.name); }
	}
}
