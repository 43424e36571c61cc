// Stand-in for the Unity engine: values, time, input, preferences and scene loading.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2(Vector3 value)
		{
			return new Vector2(value.x, value.y);
		}

		public override string ToString()
		{
			return string.Format("({0}, {1})", x, y);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;
		public static readonly Vector3 up = new Vector3(0, 1, 0);

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
	}

	/// <summary>
	/// Kept as Euler angles, which is all a turn about one axis needs.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			// This is right only for an axis of length one along x, y or z, unlike Unity's general
			// rotation.
			return Euler(axis.x * angle, axis.y * angle, axis.z * angle);
		}

		public static Quaternion Euler(float x, float y, float z)
		{
			// Angles stay as given, so -180 stays -180. Unity reads them back within 0 to 360.
			return new Quaternion { eulerAngles = new Vector3(x, y, z) };
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
	}

	public enum KeyCode
	{
		LeftArrow,
		RightArrow,
		Space,
		Return
	}

	/// <summary>
	/// A key reads as down or up only in the frame after the host pressed or released it.
	/// </summary>
	public static class Input
	{
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return up.Contains(key);
		}
	}

	/// <summary>
	/// Kept in memory.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}

		public static string GetString(string key)
		{
			return values.TryGetValue(key, out string value) ? value : "";
		}
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static string loadedLevelName { get { return Engine.sceneNames[Engine.loadedLevel]; } }

		public static void LoadLevel(string name)
		{
			Engine.LoadLevel(Engine.sceneNames.First(scene => scene.Value == name).Key);
		}

		public static void LoadLevel(int index)
		{
			Engine.LoadLevel(index);
		}
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height)
		{
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Text : Behaviour
	{
		public string text;
	}
}
