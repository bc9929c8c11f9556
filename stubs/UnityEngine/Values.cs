// Stand-in for the Unity engine (UnityEngine): vectors, colours, maths, the clock, random numbers and the log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only a small set of members exists here, and the clock moves only when a coroutine wait
	/// advances it, never per frame.
	/// </summary>
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y) : this(x, y, 0f) { }
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);
		public static Vector3 back => new Vector3(0f, 0f, -1f);
		public static Vector3 down => new Vector3(0f, -1f, 0f);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x}, {y}, {z})";
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1f, 1f, 1f);
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static int Max(int a, int b) => Math.Max(a, b);
		public static int Min(int a, int b) => Math.Min(a, b);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Max(0f, Math.Min(1f, t));
	}

	/// <summary>A stand-in clock: waits advance it, and each frame is a fixed step.</summary>
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime => 0.02f;

		internal static event Action Advanced;

		internal static void Advance(float seconds)
		{
			time += seconds;
			Object.RunPendingDestroys();
			Advanced?.Invoke();
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		/// <summary>
		/// Unity's float Range can return max itself, but NextDouble stays below 1, so this stub
		/// never returns max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("[Error] " + message);
	}

	public static class LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
			{ "CardOffscreen", 10 }, { "CardOffscreenEmission", 11 },
		};

		public static int NameToLayer(string layerName) => layers.TryGetValue(layerName, out int layer) ? layer : -1;
	}
}
