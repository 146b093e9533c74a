using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// dotnet run --project host -- [SCENE] [STEP ...]
/// Steps: key:NAME hold:NAME:SECONDS down:NAME up:NAME click:OBJECT gui:LABEL add:TYPE wait:SECONDS show quit,
/// and "-" to read more steps from standard input, one a line.
/// </summary>
public static class Program
{
	static readonly string[] stepNames = { "key", "hold", "down", "up", "click", "gui", "add", "wait", "show", "quit", "-" };

	public static int Main(string[] args)
	{
		List<string> steps = args.ToList();
		string scene = null;
		if (steps.Count > 0 && !stepNames.Contains(steps[0].Split(':')[0]))
		{
			scene = steps[0];
			steps.RemoveAt(0);
		}
		GameHost host = new GameHost();
		host.Start(scene);
		foreach (string step in Expand(steps))
			if (!host.Step(step.Trim())) break;
		host.Quit();
		return 0;
	}

	static IEnumerable<string> Expand(List<string> steps)
	{
		foreach (string step in steps)
		{
			if (step != "-") { yield return step; continue; }
			string line;
			while ((line = Console.ReadLine()) != null)
				if (line.Trim().Length > 0) yield return line;
		}
	}
}
