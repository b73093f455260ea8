// Plain stand-in for the Unity engine, not the engine: the value types, enums and small helpers
// the scripts use.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Plain console output, same as Log, unlike Unity, which logs it as an error.
	/// </summary>
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
		public override string ToString() { return x + "," + y + "," + width + "," + height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color cyan { get { return new Color(0, 1, 1, 1); } }
		public override string ToString() { return string.Format("{0:0.##},{1:0.##},{2:0.##},{3:0.##}", r, g, b, a); }
	}

	public struct Resolution
	{
		public int width, height;
	}

	public enum KeyCode { Return, KeypadEnter, Space, Escape, A, C, K, L, S, F1, F2, LeftControl, RightControl, UpArrow, DownArrow }

	public enum TextAnchor { UpperLeft, UpperCenter, MiddleCenter }

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height) { }
	}

	public static class Mathf
	{
		public static float Clamp01(float value) { return Math.Clamp(value, 0f, 1f); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine(message); }
	}

	public static class Resources
	{
		/// <summary>
		/// Does nothing, unlike Unity, which unloads unreferenced assets and returns an operation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}
}
