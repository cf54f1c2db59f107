using System;
using Settings;

namespace SettingsExample
{
	/// <summary>
	/// Reads a named value from Setting.xml beside the program, saves a new one and reads it back.
	/// Usage: SettingsExample NAME [VALUE]
	/// </summary>
	class Program
	{
		static int Main(string[] args)
		{
			string name = args.Length > 0 ? args[0] : "Greeting";
			Setting setting = new Setting();
			string value = setting.Read(name);
			Console.WriteLine(name + " = " + (value ?? "(none)"));
			if (args.Length > 1)
			{
				if (!setting.Save(name, args[1]))
				{
					Console.WriteLine("Error: " + setting.Error);
					return 1;
				}
				Console.WriteLine(name + " = " + setting.Read(name));
			}
			else if (value == null)
			{
				Console.WriteLine("Error: " + setting.Error);
				return 1;
			}
			return 0;
		}
	}
}
