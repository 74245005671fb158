// Drives a table through the example's host, as its users do: the scene it builds and the commands it reads.
using System;
using System.Linq;
using Xunit;

// the stand-ins keep the engine's state in statics: one table at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TableHelpers
{
    public static Table Start(int mines = 2, int floods = 1, int leviath = 0, int seed = 1, string names = "Alice Bob Carol")
    {
        var table = new Table(names.Split(' '), seed, mines, floods, leviath);
        table.Play("press GameStartButton");
        return table;
    }

    // Alice, the Leviath, has placed it on 29: Bob's turn comes next
    public static Table AtBobsTurn(int mines = 2, int floods = 1, int seed = 1)
    {
        // Leviath 0 makes Alice, the first name, the Leviath.
        Table table = Start(mines, floods, 0, seed);
        table.Play("click SeaGrid29", "press ConfirmButton");
        return table;
    }

    // no script may throw on the way
    // the Leviath's normal turn at Alice's screen, in a position arranged as a game could have it
    public static Table LeviathsTurn(Action<GameStateManager> arrange)
    {
        // No land starts flooded. Popping Bob's turn leaves the Leviath's normal turn on top.
        // arrange runs afterwards, so anything it pushes comes first.
        Table table = AtBobsTurn(floods: 0);
        table.Manager.myGameStates.turnOrder.Pop();
        arrange(table.Manager);
        // This redraws Alice's screen with the arranged state.
        table.Play("as Alice");
        return table;
    }

    public static string Play(this Table table, params string[] commands)
    {
        string said = string.Concat(commands.Select(table.Run));
        // Commands meant to be refused go through Run instead.
        Assert.DoesNotContain("error: ", said);
        return said;
    }

    // "NAME (x, y, z) xSCALE up|down" as the screen shows it
    public static string Piece(this Table table, string name) =>
        table.Run("screen").Split('\n').Single(line => line.StartsWith(name + " (") && line.LastIndexOf(" (") == name.Length);

    public static string Position(this Table table, string name) =>
        table.Piece(name).Substring(name.Length + 1).Split(" x")[0];

    public static string Text(this Table table, string name) =>
        table.Run("screen").Split('\n').Last(line => line.StartsWith(name + ": ")).Substring(name.Length + 2);
}
