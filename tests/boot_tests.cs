/*
 * Starts the example game as a separate dotnet process on a private save directory and checks what
 * it prints, editing that save from this process between two starts. change_save points this
 * process's engine at the same directory, so the next boot() reads what was written there.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

// Boot and save data, through the start (example/) as a player starts the game, more than once on one device.
public class boot_tests : IDisposable
{
	/// <summary>
	/// Each test instance gets its own new directory, so no save carries over from another test.
	/// </summary>
	readonly string m_prefs = Path.Combine(Path.GetTempPath(), "boot_tests_" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// Kept so that Dispose can put back the variable that change_save overwrites.
	/// </summary>
	readonly string m_old_prefs = Environment.GetEnvironmentVariable("PLAYERPREFS_DIR");

	public boot_tests()
	{
		Directory.CreateDirectory(m_prefs);
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", m_old_prefs);
		Engine.Reset();
		Directory.Delete(m_prefs, true);
	}

	string boot()
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll"));
		start.Environment["PLAYERPREFS_DIR"] = m_prefs;
		start.RedirectStandardOutput = true;
		start.RedirectStandardError = true;
		using (Process run = Process.Start(start))
		{
			// Standard output is read to its end before waiting for exit, so the child cannot
			// block on a full pipe; standard error goes into the failure message.
			string output = run.StandardOutput.ReadToEnd();
			run.WaitForExit();
			Assert.True(run.ExitCode == 0, output + run.StandardError.ReadToEnd());
			Assert.Contains("level loaded: world_select_map", output);
			return output;
		}
	}

	// Writes into the save between two starts, as the game itself writes it.
	void change_save(string key, float value)
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", m_prefs);
		Engine.Reset();
		new GameObject("data").AddComponent<common_script_data>();
		Assert.NotNull(game_manager.instance);
		// VERSION is stored as a float (0.004 after a boot, 0.003 in the reset test), and every
		// other key as an int.
		if (key == "VERSION") game_data_manager.playerprefs_encrypt_float(key, value);
		else game_data_manager.playerprefs_encrypt_int(key, (int)value);
	}

	[Fact]
	public void a_second_start_loads_what_the_first_saved()
	{
		string first = boot();
		Assert.Contains("no save: first start", first);
		Assert.Contains("save: VERSION 0.004, profile DEFAULT, lives 3", first);

		change_save("LIVES", 5);
		string second = boot();
		Assert.Contains("save found", second);
		Assert.Contains("game: lives 5", second);
		Assert.Contains("save: VERSION 0.004, profile DEFAULT, lives 5", second);
	}

	[Fact]
	public void a_save_of_another_version_is_reset()
	{
		boot();
		change_save("LIVES", 5);
		change_save("VERSION", 0.003f);
		string output = boot();
		Assert.Contains("game: lives 3", output);
		Assert.Contains("save: VERSION 0.004, profile DEFAULT, lives 3", output);
	}
}
