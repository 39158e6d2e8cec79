// Stand-in for the engine's assets and the components that use them. Nothing is rendered or
// heard: animations and sounds only run for their clip's length, as the scripts wait on them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_bytes;

		public TextAsset(string name, byte[] bytes)
		{
			this.name = name;
			m_bytes = bytes;
		}

		public byte[] bytes { get { return m_bytes; } }
	}

	public static class Resources
	{
		/// <summary>An asset the host supplied under that path, else a text file under the output's Resources folder.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset = Host.LoadResource(path);
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		/// <summary>
		/// The operation here comes back already done, with nothing unloaded, unlike Unity's, which
		/// finishes in a later frame.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public class Material : Object
	{
		[SerializeField] Dictionary<string, Color> m_colors = new Dictionary<string, Color>();

		public Material(string name)
		{
			this.name = name;
		}

		public Material(Material source)
		{
			name = source.name;
			m_colors = new Dictionary<string, Color>(source.m_colors);
		}

		public void SetColor(string propertyName, Color color) { m_colors[propertyName] = color; }

		public Color GetColor(string propertyName)
		{
			Color color;
			return m_colors.TryGetValue(propertyName, out color) ? color : Color.white;
		}
	}

	public class Mesh : Object
	{
		public Bounds bounds { get; set; }
	}

	public class Renderer : Component
	{
		[SerializeField] Material m_material;
		[SerializeField] bool m_enabled = true;
		[SerializeField] Bounds m_bounds;

		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		public Bounds bounds { get { return m_bounds; } set { m_bounds = value; } }
		public Material sharedMaterial { get { return m_material; } set { m_material = value; } }

		public Material material
		{
			// In Unity, the first read makes this renderer its own copy of the shared material.
			// This stub hands back the shared material itself, so a change made through it shows
			// on sharedMaterial too. A new default material is made only when there is none.
			get { return m_material ?? (m_material = new Material("Default-Material")); }
			set { m_material = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class MeshFilter : Component
	{
		[SerializeField] Mesh m_mesh;

		public Mesh mesh { get { return m_mesh; } set { m_mesh = value; } }
	}

	public class Camera : Component
	{
	}

	public class Collider : Component
	{
		[SerializeField] bool m_enabled = true;

		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		public bool isTrigger { get; set; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; }
		public Vector3 center { get; set; }
	}

	public class AnimationClip : Object
	{
		[SerializeField] float m_length;
		[SerializeField] float m_frameRate;

		public AnimationClip(string name, float length, float frameRate = 30f)
		{
			this.name = name;
			m_length = length;
			m_frameRate = frameRate;
		}

		public float length { get { return m_length; } }
		public float frameRate { get { return m_frameRate; } }
	}

	[Serializable]
	public class AnimationState
	{
		[SerializeField] internal string m_name;
		[SerializeField] float m_length;
		[SerializeField] float m_speed = 1f;
		[SerializeField] float m_time;
		internal bool m_playing;

		public AnimationState()
		{
		}

		internal AnimationState(string name, float length)
		{
			m_name = name;
			m_length = length;
		}

		public float speed { get { return m_speed; } set { m_speed = value; } }
		public float time { get { return m_time; } set { m_time = value; } }
		public float length { get { return m_length; } }

		/// <summary>Moves time by the step; the state stops, and stays, at the end it runs into.</summary>
		internal void Advance(float step)
		{
			time += step * speed;
			if (speed >= 0 && time >= m_length)
			{
				time = m_length;
				m_playing = false;
			}
			else if (speed < 0 && time <= 0)
			{
				time = 0;
				m_playing = false;
			}
		}
	}

	public class Animation : Behaviour
	{
		[SerializeField] AnimationClip m_clip;
		[SerializeField] List<AnimationState> m_states = new List<AnimationState>();

		public AnimationClip clip { get { return m_clip; } set { m_clip = value; } }

		public AnimationState this[string name] { get { return m_states.Find(s => s.m_name == name); } }

		public bool isPlaying { get { return m_states.Exists(s => s.m_playing); } }

		/// <summary>Plays the named state from its current time; other states stop.</summary>
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				return false;
			}
			m_states.ForEach(s => s.m_playing = false);
			state.m_playing = true;
			return true;
		}

		public void Rewind(string name)
		{
			this[name].time = 0;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			m_states.RemoveAll(s => s.m_name == newName);
			m_states.Add(new AnimationState(newName, clip.length));
		}

		/// <summary>A state for the frames firstFrame to lastFrame of the clip.</summary>
		public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame)
		{
			m_states.RemoveAll(s => s.m_name == newName);
			m_states.Add(new AnimationState(newName, (lastFrame - firstFrame) / clip.frameRate));
		}

		internal void Advance(float deltaTime)
		{
			foreach (AnimationState state in m_states)
			{
				if (state.m_playing)
				{
					state.Advance(deltaTime);
				}
			}
		}
	}

	public class AudioClip : Object
	{
		[SerializeField] float m_length;

		public AudioClip(string name, float length)
		{
			this.name = name;
			m_length = length;
		}

		public float length { get { return m_length; } }
	}

	public class AudioSource : Behaviour
	{
		float m_time;
		bool m_playing;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get { return m_playing; } }

		public void Play()
		{
			m_time = 0;
			m_playing = clip != null;
		}

		public void Stop() { m_playing = false; }

		internal void Advance(float deltaTime)
		{
			m_time += deltaTime * pitch;
			if (m_playing && !loop && m_time >= clip.length)
			{
				m_playing = false;
			}
		}
	}

	public class AssetBundle : Object
	{
		internal AssetBundle(string name)
		{
			this.name = name;
			Host.g_loadedBundles.Add(name);
		}

		/// <summary>Its scene can no longer be loaded; a bundle here holds no other assets.</summary>
		public void Unload(bool unloadAllLoadedObjects) { Host.g_loadedBundles.Remove(name); }
	}

	/// <summary>Reads file:// addresses on this machine; anything else fails, as there is no network.</summary>
	public class WWW : IDisposable
	{
		string m_bundleName;
		AssetBundle m_assetBundle;

		public string error { get; private set; }
		/// <summary>
		/// Always true in this stub, as the file is checked at once in LoadFromCacheOrDownload; in
		/// Unity it turns true only when the download ends.
		/// </summary>
		public bool isDone { get { return true; } }

		/// <summary>The bundle is loaded when this is first read, as the engine does.</summary>
		public AssetBundle assetBundle
		{
			get
			{
				if (m_assetBundle == null && m_bundleName != null)
				{
					m_assetBundle = new AssetBundle(m_bundleName);
				}
				return m_assetBundle;
			}
		}

		/// <summary>
		/// The version is ignored, as this stub keeps no cache.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			WWW www = new WWW();
			const string scheme = "file://";
			string path = url.StartsWith(scheme) ? url.Substring(scheme.Length) : null;
			if (path != null && File.Exists(path))
			{
				www.m_bundleName = Path.GetFileNameWithoutExtension(path);
			}
			else
			{
				www.error = "Cannot load " + url;
			}
			return www;
		}

		/// <summary>Nothing native is held here; a bundle already read stays loaded.</summary>
		public void Dispose() { m_bundleName = null; }
	}
}
