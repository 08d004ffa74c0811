// Stands in for the Unity engine: Camera, Debug, PlayerPrefs (in memory, empty at each start) and the inspector's attributes.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Component
	{
		public float fieldOfView = 60;
		public float farClipPlane = 1000;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.WriteLine(message);
		}
	}

	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			return ints.GetValueOrDefault(key, defaultValue);
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}
	}

	public sealed class HeaderAttribute : System.Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public sealed class SpaceAttribute : System.Attribute
	{
		public SpaceAttribute(float height)
		{
		}
	}

	public sealed class SerializeFieldAttribute : System.Attribute
	{
	}
}
