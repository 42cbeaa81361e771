// The engine stand-in is one static world, as a Unity player is: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class test_settings
{
	// No test reaches the game server's address in the code: unless a test starts the server stand-in and points the
	// game at it, requests go to a closed port on this machine and take the game's error path.
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void point_the_game_server_at_this_machine()
	{
		if (string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("GAME_SERVER_URL")))
			System.Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:9/");
	}
}
