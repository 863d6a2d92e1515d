// The host program: dotnet run --project Player -- [--data DIR] [--scene NAME]
// Reads commands from standard input, one a line: wait S | click NAME | click X Y | drag NAME DX DY [right] | key KEY |
// type TEXT | screen | quit. At the end of the input it quits as `quit` does.
using System;
using System.Globalization;

internal static class Program
{
	static int Main(string[] args)
	{
		string data = "PlayerData", scene = null;
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--data") data = args[++i];
			else if (args[i] == "--scene") scene = args[++i];
		}
		Host.Start(data, scene);
		string line;
		while (!Host.Stopped && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			int sp = line.IndexOf(' ');
			string cmd = (sp < 0 ? line : line.Substring(0, sp)).ToLowerInvariant(), rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
			switch (cmd)
			{
				case "wait":
					Host.Wait(Num(rest, 1));
					break;
				case "click":
					if (!Host.Click(rest)) Console.WriteLine("> not found: " + rest);
					break;
				case "drag":
					bool right = rest.EndsWith(" right");
					string[] p = (right ? rest.Substring(0, rest.Length - 6) : rest).Split(' ');
					if (p.Length < 3) { Console.WriteLine("> usage: drag NAME DX DY [right]"); break; }
					string name = string.Join(" ", p, 0, p.Length - 2);
					if (!Host.Drag(name, Num(p[p.Length - 2], 0), Num(p[p.Length - 1], 0), right ? 1 : 0)) Console.WriteLine("> not found: " + name);
					break;
				case "key":
					Host.Key(rest);
					break;
				case "type":
					Host.Type(rest);
					break;
				case "screen":
					foreach (string s in Host.Screen()) Console.WriteLine("> " + s);
					Console.WriteLine(">");
					break;
				case "quit":
					Host.Quit();
					return 0;
				default:
					Console.WriteLine("> unknown command: " + cmd);
					break;
			}
		}
		Host.Quit();
		return 0;
	}

	static float Num(string s, float fallback)
	{
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : fallback;
	}
}
