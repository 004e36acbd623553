using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Boots the host's own scenes and runs its commands, as `dotnet run --project host` does.
public static class TestHost
{
	public static string NewSaveFolder() { return Path.Combine(Path.GetTempPath(), "freestyle-" + Guid.NewGuid().ToString("N")); }

	public static GameHost host;
	static StringWriter output;

	public static string Run(string saveFolder, params string[] commands)
	{
		// Statics are reset before the host is built, so its constructor sees the values a new
		// process would.
		FreshStatics();
		output = new StringWriter();
		host = new GameHost(1, saveFolder, output);
		return Then(commands);
	}

	// the game's static fields as a new process has them: their first values, kept before any game ran
	static Dictionary<FieldInfo, object> firstStatics;

	static void FreshStatics()
	{
		// The snapshot is taken only on the first run, before any game has changed the statics.
		if (firstStatics == null)
		{
			firstStatics = new Dictionary<FieldInfo, object>();
			// Open generic types and const or readonly fields are skipped, since their statics
			// cannot be read or set this way.
			foreach (Type type in typeof(InPlayManager).Assembly.GetTypes())
				if (!type.IsGenericTypeDefinition)
					foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
						if (!f.IsLiteral && !f.IsInitOnly) firstStatics[f] = f.GetValue(null);
		}
		// Reference values go back as the same objects, so changes made inside them persist.
		foreach (KeyValuePair<FieldInfo, object> pair in firstStatics) pair.Key.SetValue(null, pair.Value);
	}

	// more commands on the running host; what they printed
	public static string Then(params string[] commands)
	{
		// Only output written after this offset is returned.
		int from = output.GetStringBuilder().Length;
		foreach (string command in commands) host.Execute(command);
		return output.ToString().Substring(from);
	}

	// lobby -> Play -> Single, the chosen buttons of the single team select, start
	public static string[] SingleMatch(params string[] choices)
	{
		List<string> commands = new List<string> { "wait 1", "click UI_Lobby.ButtonDelegate_Play", "click UI_Lobby.ButtonDelegate_SinglePlay" };
		foreach (string choice in choices) commands.Add("click UI_SingleTeamSelect." + choice);
		commands.Add("click UI_SingleTeamSelect.ButtonDelegate_Start");
		return commands.ToArray();
	}
}
