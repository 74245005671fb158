// The example: the host's part for one table of Ocean Defence (see README.md).
// dotnet run --project example -- [--seed N] [--mines N] [--floods N] [--leviath N] NAME NAME...
using System;
using System.Collections.Generic;

/// <summary>
/// Saves each player's cockpit and turn flag when the view switches away, so "as" can restore that
/// player's client later.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        var names = new List<string>();
        // Without --seed, each run seeds from the tick count and so plays differently; the three
        // counts default to 0.
        var options = new Dictionary<string, int> { ["--seed"] = Environment.TickCount, ["--mines"] = 0, ["--floods"] = 0, ["--leviath"] = 0 };
        for (int i = 0; i < args.Length; i++)
        {
            // Any word that is not one of these four options counts as a player name, so a
            // misspelled option becomes a player.
            if (!options.ContainsKey(args[i]))
            {
                names.Add(args[i]);
            }
            else if (i + 1 >= args.Length || !int.TryParse(args[i + 1], out int value))
            {
                return Usage(args[i] + " takes a number");
            }
            else
            {
                // The i++ skips the value so it is not read as a name; a repeated option keeps its
                // last value.
                options[args[i++]] = value;
            }
        }
        if (names.Count < 2 || names.Count > 5)
        {
            return Usage("2 to 5 players play");
        }
        // This is a zero-based index into the names; with three players, 0 to 2 are valid.
        if (options["--leviath"] < 0 || options["--leviath"] >= names.Count)
        {
            return Usage("--leviath is the index of a named player");
        }
        if (options["--floods"] < 0 || options["--floods"] > 5)
        {
            return Usage("--floods is 0 to 5, one per land");
        }
        var table = new Table(names, options["--seed"], options["--mines"], options["--floods"], options["--leviath"]);
        Console.WriteLine(string.Join(", ", names) + " are in the room; this screen is " + names[0] + "'s");
        // Reads commands until end of input; redirected input is echoed so the output reads as a
        // transcript.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line);
            }
            Console.Write(table.Run(line));
        }
        return 0;
    }

    static int Usage(string why)
    {
        Console.Error.WriteLine(why + "\nusage: dotnet run --project example -- [--seed N] [--mines N] [--floods N] [--leviath N] NAME NAME...");
        // Every usage error exits with 2, and a normal end returns 0.
        return 2;
    }
}
