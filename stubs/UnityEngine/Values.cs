// Stand-in for the Unity engine's value types and static services (Unity 4 API): vectors,
// Time, Screen, Application, PlayerPrefs (in memory), Input (set by the host for the next frame).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float _x, float _y, float _z) { x = _x; y = _y; z = _z; }
		public static Vector3 zero => new (0, 0, 0);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float f) => new (a.x * f, a.y * f, a.z * f);
		public static Vector3 operator / (Vector3 a, float f) => a * (1 / f);
		/// <summary>
		/// Components are compared exactly here, unlike Unity, which counts vectors within a tiny
		/// distance as equal.
		/// </summary>
		public static bool operator == (Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
		public static bool operator != (Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals (object o) => o is Vector3 v && v == this;
		public override int GetHashCode () => (x, y, z).GetHashCode ();
		public override string ToString () => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float _x, float _y) { x = _x; y = _y; }
		public static Vector2 zero => new (0, 0);
		public static Vector2 operator + (Vector2 a, Vector2 b) => new (a.x + b.x, a.y + b.y);
		public static Vector2 operator * (Vector2 a, float f) => new (a.x * f, a.y * f);
		public static implicit operator Vector2 (Vector3 v) => new (v.x, v.y);
		public static float Distance (Vector2 a, Vector2 b) => (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
	}

	public struct Quaternion { public static Quaternion identity; }

	public struct Color
	{
		public float r, g, b, a;
		public Color (float _r, float _g, float _b, float _a) { r = _r; g = _g; b = _b; a = _a; }
	}

	public static class Mathf
	{
		public static int Clamp (int v, int min, int max) => Math.Clamp (v, min, max);
		public static float Clamp (float v, float min, float max) => Math.Clamp (v, min, max);
	}

	public static class Random
	{
		internal static System.Random mRandom = new (1);
		/// <summary>
		/// A fixed seed, reset by Engine.Reset, repeats the same numbers each run. This float Range
		/// excludes max, which Unity's includes.
		/// </summary>
		public static float Range (float min, float max) => min + (float)mRandom.NextDouble () * (max - min);
		public static int Range (int min, int max) => mRandom.Next (min, max);
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime, unscaledDeltaTime, realtimeSinceStartup, timeSinceLevelLoad;
	}

	public static class Screen
	{
		public static int width, height;
		public static void SetResolution (int _width, int _height, bool _fullscreen) { width = _width; height = _height; }
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static string loadedLevelName;
		public static void OpenURL (string _url) => Console.WriteLine ("OpenURL " + _url);

		/// <summary>No renderer here: writes an empty placeholder file under the name.</summary>
		public static void CaptureScreenshot (string _file)
		{
			File.WriteAllBytes (_file, new byte[0]);
			Console.WriteLine ("CaptureScreenshot " + _file);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Held in memory only and for ints alone in this stub; Unity keeps them on disk between
		/// runs.
		/// </summary>
		public static readonly Dictionary<string, int> all = new ();
		public static int GetInt (string _key, int _default = 0) => all.TryGetValue (_key, out var tValue) ? tValue : _default;
		public static void SetInt (string _key, int _value) => all[_key] = _value;
	}

	public enum KeyCode { G, Mouse0 }

	public static class Input
	{
		public static Vector3 mousePosition;
		public static readonly HashSet<KeyCode> keysDown = new (), keysUp = new ();
		public static bool GetKeyDown (KeyCode _key) => keysDown.Contains (_key);
		public static bool GetKeyUp (KeyCode _key) => keysUp.Contains (_key);
	}
}
