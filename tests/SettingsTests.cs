/*
 * Tests the Settings library end to end by running its example program under mono in a fresh
 * temporary folder, then checking what it printed, its exit code and the Setting.xml it left
 * behind. NewFolder makes the folder and seeds it with Setting.xml. RunExample copies the program
 * and library into that folder and starts the program there, so each test calls NewFolder first.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace SQLAndCSharp.Tests
{
	/// <summary>
	/// The Settings library, through its example program run from a folder of its own.
	/// </summary>
	public class SettingsTests
	{
		/// <summary>
		/// Copies the binaries over any earlier copies on every call, and returns all standard
		/// output, with the exit code given back through the out parameter.
		/// </summary>
		private static string RunExample(string folder, out int exitCode, params string[] args)
		{
			string here = AppDomain.CurrentDomain.BaseDirectory;
			foreach (string file in new[] { "SettingsExample.exe", "Settings.dll" })
				File.Copy(Path.Combine(here, file), Path.Combine(folder, file), true);
			// Arguments are joined with single spaces and no quoting, so each argument must be
			// free of spaces to reach the program whole.
			ProcessStartInfo start = new ProcessStartInfo("mono", "SettingsExample.exe " + string.Join(" ", args));
			start.WorkingDirectory = folder;
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
			using (Process process = Process.Start(start))
			{
				// Output is read to the end before WaitForExit, because waiting first could block
				// once the redirected pipe fills.
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				exitCode = process.ExitCode;
				return output;
			}
		}

		/// <summary>
		/// A folder of its own, with the example's Setting.xml.
		/// </summary>
		private static string NewFolder()
		{
			// The "N" format gives the Guid as 32 hex digits with no hyphens, so each call gets a
			// folder name of its own.
			string folder = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Setting.xml"), Path.Combine(folder, "Setting.xml"));
			return folder;
		}

		[Fact]
		public void ReadsSavesAndReadsBackAValueFromSettingXml()
		{
			string folder = NewFolder();
			int exitCode;
			// The program prints the value before and after the change: "Hello" from the seeded
			// file, then "Welcome", which must also be written back to the file.
			string output = RunExample(folder, out exitCode, "Greeting", "Welcome");
			Assert.Equal(0, exitCode);
			Assert.Contains("Greeting = Hello", output);
			Assert.Contains("Greeting = Welcome", output);
			Assert.Contains(">Welcome</Setting>", File.ReadAllText(Path.Combine(folder, "Setting.xml")));
		}

		[Fact]
		public void AnUnknownNameOrAMissingFileGivesAnError()
		{
			string folder = NewFolder();
			int exitCode;
			// A name that the file lacks must end the program with exit code 1 and a named error.
			string output = RunExample(folder, out exitCode, "Colour", "Red");
			Assert.Equal(1, exitCode);
			Assert.Contains("Error: The property 'Colour' was not found.", output);

			// Once the file is removed, the value prints as "(none)" and some error message still
			// follows.
			File.Delete(Path.Combine(folder, "Setting.xml"));
			output = RunExample(folder, out exitCode, "Greeting", "Hi");
			Assert.Equal(1, exitCode);
			Assert.Contains("Greeting = (none)", output);
			Assert.Matches("Error: .+", output);
		}
	}
}
