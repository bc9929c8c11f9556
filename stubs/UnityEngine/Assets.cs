// Stand-in for the Unity engine (UnityEngine): textures, sprites, audio clips, materials, renderers and asset bundles.
// An asset bundle here is a text file: "Type Name" lines are assets; under a GameObject, indented
// "path: Component, Component" lines are its children and their components.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Textures, sprites, materials and renderers only hold the values set on them, and a bundle
	/// parses its text again whenever a load misses the cache, so its stream must be seekable.
	/// </summary>
	public enum FilterMode { Point, Bilinear, Trilinear }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		internal void Resize(int newWidth, int newHeight)
		{
			width = newWidth;
			height = newHeight;
		}
	}

	public static class ImageConversion
	{
		/// <summary>Reads the PNG header and gives the texture the image's size.</summary>
		public static bool LoadImage(Texture2D tex, byte[] data)
		{
			// Unity's LoadImage decodes PNG or JPG data into pixels, but this stub accepts only
			// data with the PNG signature letters, reads just the width and height from the header
			// and stores no pixels.
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
				return false;
			tex.Resize(ReadInt(data, 16), ReadInt(data, 20));
			return true;
		}

		static int ReadInt(byte[] data, int at) => (data[at] << 24) | (data[at + 1] << 16) | (data[at + 2] << 8) | data[at + 3];
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
			new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture.name };
	}

	public class AudioClip : Object { }

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
		}
	}

	public class Animator : Behaviour { }

	public class Camera : Behaviour { }

	public class Renderer : Component
	{
		/// <summary>
		/// Unity hands back a per-renderer copy of the shared material on first use, but this
		/// property returns the very instance that was assigned.
		/// </summary>
		public Material material { get; set; }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
	}

	public enum LineAlignment { View, TransformZ }

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public class AnimationCurve
	{
		public Keyframe[] keys { get; set; } = new Keyframe[0];
	}

	public class LineRenderer : Renderer
	{
		public Color startColor { get; set; }
		public Color endColor { get; set; }
		public float startWidth { get; set; }
		public float endWidth { get; set; }
		public AnimationCurve widthCurve { get; set; }
		public float widthMultiplier { get; set; } = 1f;
		public LineAlignment alignment { get; set; }
		public Vector3[] positions { get; private set; } = new Vector3[0];

		public void SetPositions(Vector3[] newPositions) => positions = (Vector3[])newPositions.Clone();
	}

	public class ParticleSystem : Component
	{
		public struct MinMaxGradient
		{
			public Color color;
			public MinMaxGradient(Color color) => this.color = color;
		}

		public struct MainModule
		{
			readonly ParticleSystem system;
			internal MainModule(ParticleSystem system) => this.system = system;
			public MinMaxGradient startColor
			{
				get => new MinMaxGradient(system.startColor);
				set => system.startColor = value.color;
			}
		}

		public MainModule main => new MainModule(this);
		public Color startColor { get; set; }
	}

	public class ParticleSystemRenderer : Renderer { }

	public class AssetBundle : Object
	{
		readonly List<Object> assets = new List<Object>();
		Stream source;

		/// <summary>As in the engine, assets are read from the stream when they are loaded, so it must stay open.</summary>
		public static AssetBundle LoadFromStream(Stream stream) => new AssetBundle { source = stream };

		List<Object> ReadAssets()
		{
			var read = new List<Object>();
			GameObject current = null;
			source.Position = 0;
			foreach (string raw in new StreamReader(source, System.Text.Encoding.UTF8, true, 1024, true).ReadToEnd().Split('\n'))
			{
				string line = raw.TrimEnd('\r');
				if (line.Trim().Length == 0 || line.StartsWith("#"))
					continue;
				if (char.IsWhiteSpace(line[0]))
				{
					AddChild(current, line.Trim());
					continue;
				}
				string[] parts = line.Split(new[] { ' ' }, 2);
				Object asset;
				switch (parts[0])
				{
					case "GameObject": asset = current = new GameObject(parts[1].Split(':')[0].Trim(), false); break;
					case "AudioClip": asset = new AudioClip(); break;
					case "Material": asset = new Material(); break;
					default: throw new InvalidDataException("Unknown asset type " + parts[0]);
				}
				asset.name = parts[1].Split(':')[0].Trim();
				if (asset is GameObject root && parts[1].Contains(":"))
					AddComponents(root, parts[1].Substring(parts[1].IndexOf(':') + 1));
				read.Add(asset);
			}
			return read;
		}

		static void AddChild(GameObject root, string line)
		{
			string path = line.Split(':')[0].Trim();
			Transform parent = root.transform;
			string[] names = path.Split('/');
			for (int i = 0; i < names.Length; i++)
			{
				Transform next = parent.Find(names[i]);
				if (next == null)
				{
					next = new GameObject(names[i], false).transform;
					next.SetParent(parent);
				}
				parent = next;
			}
			if (line.Contains(":"))
				AddComponents(parent.gameObject, line.Substring(line.IndexOf(':') + 1));
		}

		static void AddComponents(GameObject obj, string list)
		{
			foreach (string typeName in list.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0))
			{
				Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
					.FirstOrDefault(t => (t.FullName == typeName || t.Name == typeName) && typeof(Component).IsAssignableFrom(t));
				if (type == null)
					throw new InvalidDataException("Unknown component " + typeName);
				obj.AddComponent(type);
			}
		}

		public T LoadAsset<T>(string name) where T : Object
		{
			T asset = assets.OfType<T>().FirstOrDefault(a => a.name == name);
			if (asset == null && (asset = ReadAssets().OfType<T>().FirstOrDefault(a => a.name == name)) != null)
				assets.Add(asset);
			if (asset == null)
				Debug.LogError($"Asset {name} of type {typeof(T).Name} is not in the bundle");
			return asset;
		}
	}
}

namespace Pixelplacement
{
	// Stand-in for Pixelplacement's Tween: the target reaches its end value at once.
	public static class Tween
	{
		public enum LoopType { None, Loop, PingPong }

		/// <summary>
		/// Pixelplacement moves the target over the duration and returns a tween handle, but this
		/// stub ignores duration, delay, curve, loop and timescale, returns nothing and calls both
		/// callbacks during the call.
		/// </summary>
		public static void Position(UnityEngine.Transform target, UnityEngine.Vector3 endValue, float duration, float delay, UnityEngine.AnimationCurve easeCurve = null, LoopType loop = LoopType.None, Action startCallback = null, Action completeCallback = null, bool obeyTimescale = true)
		{
			startCallback?.Invoke();
			target.position = endValue;
			completeCallback?.Invoke();
		}
	}
}
