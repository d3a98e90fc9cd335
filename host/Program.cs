// The start: `dotnet run --project host` starts at the Splash scene and reads the player's commands from standard input.
using System;

public static class Program
{
	public static void Main()
	{
		GameHost host = new GameHost();
		host.StartSplash();
		string line;
		bool quit = false;
		while (!quit && (line = Console.ReadLine()) != null)
		{
			quit = line.Trim().ToLowerInvariant() == "quit";
			string output = host.Execute(line);
			if (output.Length > 0)
			{
				Console.WriteLine(output);
			}
		}
		if (!quit)
		{
			host.Quit();
		}
	}
}
