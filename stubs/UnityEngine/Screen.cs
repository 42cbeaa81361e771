// Stand-in for Unity's Screen and SleepTimeout: a 768 x 1024 portrait screen whose size the host may set.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; } = 768;
		public static int height { get; set; } = 1024;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
