// The console host: does the engine's part of starting the game, then runs the commands read from standard input.
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		int seed = 0;
		string save = "save";
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--seed") seed = int.Parse(args[++i]);
			else if (args[i] == "--save") save = args[++i];
		}
		GameHost host = new GameHost(seed, save, Console.Out);
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!host.Execute(line)) break;
		return 0;
	}
}
