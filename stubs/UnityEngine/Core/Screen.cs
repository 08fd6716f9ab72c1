// Stand-in for Unity's UnityEngine.Screen, SleepTimeout and SystemInfo: a 1280x720 screen whose size
// may be set, and a device id generated once and kept in the persistent data folder.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; } = 1280;

		public static int height { get; set; } = 720;

		public static Rect safeArea
		{
			get { return new Rect(0f, 0f, width, height); }
		}

		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public sealed class SystemInfo
	{
		/// <summary>A random id made on first use and kept in the file device_id in persistentDataPath.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				string path = Path.Combine(Application.persistentDataPath, "device_id");
				if (File.Exists(path))
				{
					string id = File.ReadAllText(path).Trim();
					if (id.Length > 0)
						return id;
				}
				string created = Guid.NewGuid().ToString("N");
				File.WriteAllText(path, created);
				return created;
			}
		}
	}
}
