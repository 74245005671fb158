/*
 * Starts tables through TableHelpers and checks the dealt state in table.Manager.myGameStates
 * against what each seat's screen shows. The first test checks seating, turn order, ship, mine,
 * levee and card positions right after the start button; the second starts twenty seeds to see
 * that each of the five lands can be the flooded one; the third compares which pieces Alice and
 * Bob see face up or down. Screen lines are read as "NAME (x, y, z) xSCALE up|down" through Piece,
 * Position and Text.
 */
using System.Linq;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartButtonDealsTheGameAndSendsEveryClientToTheGameUI()
    {
        Table table = TableHelpers.Start(mines: 2, floods: 1, leviath: 1);
        GameStates state = table.Manager.myGameStates;

        // Seats come out in another order than the names passed in, and the two unused slots hold
        // an empty name and ID -1.
        Assert.Equal(new[] { "Bob", "Alice", "Carol", "", "" }, state.memberName);
        Assert.Equal(new[] { 2, 1, 3, -1, -1 }, state.memberID);
        Assert.Equal(new[] { 5, 1, 0, 2, 0, 1, 0, 2 }, state.turnOrder.Take(8));
        Assert.Equal(new[] { 0, 4, 10, 14 }, state.shipPosition);
        Assert.Equal(new[] { 20, 12, 0, 0, 0, 0, 0, 0, 0, 0 }, state.mineTilePosition);
        int flooded = System.Array.IndexOf(state.landFlooded, true);
        // Single proves the IndexOf above found the only flooded land, so flooded is a valid index
        // into LeveeTilePosition.
        Assert.Single(state.landFlooded, true);
        Assert.Equal(31, state.LeveeTilePosition[flooded]);
        Assert.Equal(new[] { 11, 12, 13, 15 }, state.LeveeTilePosition.Where(p => p != 31).OrderBy(p => p));
        Assert.Equal(new[] { 51, 52, 61, 62 }, state.cardPosition.Where(p => p > 50 && p < 100).OrderBy(p => p));
        // Thirty-one cards sit above position 100, the same count the deck label shows.
        Assert.Equal(31, state.cardPosition.Count(p => p > 100));
        Assert.Equal("残31枚", table.Text("GameUI/DeckLeftNum"));
        // Two of the ten mine slots are placed (20 and 12), matching the eight left on standby.
        Assert.Equal("x8", table.Text("GameUI/MineStandbyNum"));
        Assert.True(table.Scene.GameUI.activeSelf);
        Assert.False(table.Scene.RoomUI.activeSelf);

        // Alice's screen (a human's) opens no cockpit; only the Leviath's opens the first turn
        Assert.Null(table.Manager.myTurnCockpit);
        Assert.Contains("LeviathFirstTurnCockpit(Clone)/ToDoExplain: レヴィアスの初期位置", table.Play("as Bob"));
        Assert.DoesNotContain("Cockpit", table.Play("as Carol"));
        string screen = table.Run("screen");
        Assert.DoesNotContain("Cockpit(Clone)", screen);
        Assert.Contains("PlayerBoard2 ", screen);
        Assert.DoesNotContain("PlayerBoard3", screen);
        Assert.DoesNotContain("PlayerBoard4", screen);
    }

    [Fact]
    public void EveryLandCanBeTheOneFloodedAtTheStart()
    {
        var flooded = Enumerable.Range(1, 20).Select(seed =>
            System.Array.IndexOf(TableHelpers.Start(floods: 1, seed: seed).Manager.myGameStates.landFlooded, true));
        // Over seeds 1 to 20 the flooded indices must cover 0 through 4, so every land is flooded
        // by at least one seed.
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, flooded.Distinct().OrderBy(land => land));
    }

    [Fact]
    public void EachScreenShowsWhatItsSeatMaySee()
    {
        Table table = TableHelpers.AtBobsTurn();
        GameStates state = table.Manager.myGameStates;
        state.cardPosition[38] = 11;
        table.Play("as Alice");
        Assert.Equal("Bob [BoldAndItalic]", table.Text("PlayerBoard1/PlayerName1"));
        Assert.EndsWith("x0.50 up", table.Piece("EnergyTile1"));
        Assert.EndsWith("x0.00 up", table.Piece("EnergyTile2"));
        int flooded = System.Array.IndexOf(state.landFlooded, true);
        Assert.All(Enumerable.Range(0, 5), i => Assert.EndsWith(i == flooded ? "x0.33 up" : "x0.00 up", table.Piece("FloodTile" + i)));
        // Ship 1 stands at shipPosition[1] = 4, so its icon takes SeaGrid4's x and y, with z -1.00
        // in place of 0.00.
        Assert.Equal(table.Position("SeaGrid4").Replace(" 0.00)", " -1.00)"), table.Position("ShipIcon1"));
        Assert.EndsWith("up", table.Piece("1stAncientMemory"));
        Assert.EndsWith("up", table.Piece("LeviathIcon"));
        Assert.Contains("(-5.20, 0.00, -1.00)", table.Piece("LeviathIcon"));
        Assert.All(Enumerable.Range(0, 5), i => Assert.EndsWith("down", table.Piece("LeveeTile" + i)));

        table.Play("as Bob");
        string hidden = table.Piece("LeviathIcon");
        Assert.EndsWith("down", hidden);
        Assert.All(Enumerable.Range(0, 5), i => Assert.EndsWith("up", table.Piece("LeveeTile" + i)));
        Assert.EndsWith("down", table.Piece("1stAncientMemory"));
        // For Bob, cards at positions 51 to 54 show face up and those at 61 to 64 face down.
        for (int card = 0; card < state.cardPosition.Length; card++)
        {
            if (state.cardPosition[card] > 50 && state.cardPosition[card] < 55)
                Assert.EndsWith("up", table.Piece(table.Manager.GetCardName(card)));
            if (state.cardPosition[card] > 60 && state.cardPosition[card] < 65)
                Assert.EndsWith("down", table.Piece(table.Manager.GetCardName(card)));
        }

        // the icon tells nothing of where the Leviath is
        table.Manager.myGameStates.leviathPosition = 31;
        table.Play("as Bob");
        Assert.Equal(hidden, table.Piece("LeviathIcon"));
    }
}
