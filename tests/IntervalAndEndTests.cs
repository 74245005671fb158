/*
 * Plays on past a human's turn into the interval and up to the game's end. It checks draws,
 * Leviath evolution, the awakening and on-mine turns that get pushed onto turnOrder, the end
 * canvas and the return to the room. BobDiscards plays the Leviath's first turn on 29 and lets the
 * test rearrange the manager's state. Bob then discards his first card and confirms, so the
 * interval runs on that arranged position. BobLaysAMineOn and LastShipPreyedOn reach the end
 * conditions, and AssertEnded checks what each human seat then sees.
 */
using System;
using System.Linq;
using Xunit;

public class IntervalAndEndTests
{
    // Bob's turn in a position arranged as a game could have it; he discards his first card and confirms
    static Table BobDiscards(Action<GameStateManager> arrange, string names = "Alice Bob Carol")
    {
        Table table = TableHelpers.Start(names: names);
        // The Leviath's first turn on 29 is played before arrange runs, so arrange edits the state
        // as it stands at Bob's turn.
        table.Play("click SeaGrid29", "press ConfirmButton");
        arrange(table.Manager);
        // Bob's first card is the one on hand place 51; he discards it without moving, then
        // confirms to run the interval.
        int card = Array.IndexOf(table.Manager.myGameStates.cardPosition, 51);
        table.Play("as Bob", "click " + table.Manager.GetCardName(card), "press DiscardButton", "press ConfirmButton");
        return table;
    }

    /// <summary>
    /// Seat s holds places s*10+41 to s*10+44, sorted: seat 1 is 51-54 and seat 2 is 61-64.
    /// </summary>
    static int[] Hand(GameStates state, int seat) =>
        state.cardPosition.Where(p => p > seat * 10 + 40 && p < seat * 10 + 45).OrderBy(p => p).ToArray();

    [Fact]
    public void AHumanLeftWithOneCardDrawsTheTopOfTheDeck()
    {
        int top = 0;
        // The deck's top is taken as the card with the greatest cardPosition. After the discard it
        // becomes Bob's second card on 52, and his remaining card sits on 51. Carol's hand is
        // untouched and the deck count reads 30.
        Table table = BobDiscards(m => top = Array.IndexOf(m.myGameStates.cardPosition, m.myGameStates.cardPosition.Max()));
        GameStates state = table.Manager.myGameStates;
        Assert.Equal(52, state.cardPosition[top]);
        Assert.Equal(new[] { 51, 52 }, Hand(state, 1));
        Assert.Equal(new[] { 61, 62 }, Hand(state, 2));
        Assert.Equal("残30枚", table.Text("GameUI/DeckLeftNum"));
    }

    [Fact]
    public void InATwoPlayerGameTheHumanIsDrawnUpToThree()
    {
        // With two players Bob starts with three cards, and after discarding one he is drawn back
        // up to places 51-53.
        Table table = BobDiscards(m => Assert.Equal(3, Hand(m.myGameStates, 1).Length), "Alice Bob");
        Assert.Equal(new[] { 51, 52, 53 }, Hand(table.Manager.myGameStates, 1));
    }

    [Fact]
    public void DrawingTheCardAboveAnEvolutionCardEvolvesTheLeviath()
    {
        // four draws later the card above the first evolution card is on top
        Table table = BobDiscards(m =>
        {
            // Every card placed above 131 is removed, so the draw after Bob's discard triggers the
            // evolution. Card 38 goes to 11 and shows face up on Alice's screen.
            int[] cards = m.myGameStates.cardPosition;
            for (int i = 0; i < cards.Length; i++)
                if (cards[i] > 131)
                    cards[i] = -1;
        });
        GameStates state = table.Manager.myGameStates;
        Assert.Equal(11, state.cardPosition[38]);
        Assert.EndsWith("\nレヴィアスは進化した\n       (2日目)", state.LogText);
        table.Play("as Alice");
        Assert.EndsWith("up", table.Piece("1stAncientMemory"));
        Assert.Equal("行動を選択するか進化能力カードを選択してください", table.Text("LeviathNormalTurnCockpit(Clone)/ToDoExplain"));
    }

    [Fact]
    public void DrawingAnAwakeningCardOpensTheAwakeningTurn()
    {
        // Card 23 on 140 is the card drawn. It lands on 10 rather than in Bob's hand, turn 7 is
        // pushed above 0, and Alice's screen opens the awakening cockpit.
        Table table = BobDiscards(m => m.myGameStates.cardPosition[23] = 140);
        GameStates state = table.Manager.myGameStates;
        Assert.Equal(10, state.cardPosition[23]);
        Assert.Equal(new[] { 7, 0 }, state.turnOrder.Take(2));
        Assert.Equal(new[] { 51 }, Hand(state, 1));
        Assert.EndsWith("\n     ! 怪獣覚醒 !", state.LogText);
        Assert.Contains("LeviathAwakeningTurnCockpit(Clone)/ToDoExplain: 覚醒能力カードを引いてください", table.Play("as Alice"));
    }

    // Bob's ship on the grid lays a standby mine there with the ultrasonic mine card
    static Table BobLaysAMineOn(int grid, int minedBefore = 20)
    {
        Table table = TableHelpers.AtBobsTurn();
        // Mine 0 sits on minedBefore, which is 20 unless a test passes another grid.
        table.Manager.myGameStates.mineTilePosition[0] = minedBefore;
        table.Manager.myGameStates.shipPosition[1] = grid;
        table.Manager.myGameStates.cardPosition[6] = 53;
        // Card 6 on hand place 53 is selected by its name Day1KANNAI, used from the ship on grid,
        // and confirmed.
        table.Play("as Bob", "click Day1KANNAI", "press UseCardButton", "click SeaGrid" + grid, "press ConfirmButton");
        return table;
    }

    [Fact]
    public void ALeviathOnAMineGetsTheOnMineTurnFirst()
    {
        // Laying on 29, where the first turn put the Leviath, pushes turn 6 above 0 and logs the
        // sighting.
        Table table = BobLaysAMineOn(29);
        GameStates state = table.Manager.myGameStates;
        Assert.Equal(new[] { 6, 0 }, state.turnOrder.Take(2));
        Assert.EndsWith("\n29にレヴィアスを確認", state.LogText);
        Assert.Equal(new[] { 51, 52 }, Hand(state, 1));
        Assert.Contains("LeviathOnMineTurnCockpit(Clone)/ToDoExplain", table.Play("as Alice"));
    }

    // the end canvas tells the winner and the cause; the Leviath is shown to all and no cockpit opens
    static void AssertEnded(Table table, string winner, string cause)
    {
        // -1 on top of turnOrder means no further turn is played.
        Assert.Equal(-1, table.Manager.myGameStates.turnOrder.Peek());
        Assert.Equal(winner, table.Text("GameEndCanvas/WinSide"));
        Assert.Equal(cause, table.Text("GameEndCanvas/EndCause"));
        // Each human seat is checked on its own screen: the Leviath icon is face up and no cockpit
        // is shown.
        foreach (string name in new[] { "Bob", "Carol" })
        {
            table.Play("as " + name);
            Assert.EndsWith("up", table.Piece("LeviathIcon"));
            Assert.DoesNotContain("Cockpit(Clone)", table.Run("screen"));
        }
    }

    [Fact]
    public void MinesOnEveryAdjacentGridCaptureTheLeviath()
    {
        // This test treats mine 0 on 28 and the new mine on 30 as every neighbour of the Leviath
        // on 29, so laying the mine ends the game.
        Table table = BobLaysAMineOn(30, minedBefore: 28);
        AssertEnded(table, "人類 勝利", "捕獲完了");
    }

    [Fact]
    public void FourFloodedLandsSinkTheBase()
    {
        Table table = TableHelpers.LeviathsTurn(m =>
        {
            // Three lands are already flooded; the tsunami from 25 with three energy floods a
            // fourth.
            m.myGameStates.landFlooded = new[] { true, true, true, false, false };
            m.myGameStates.leviathPosition = 25;
            m.myGameStates.leviathEnergy = 3;
        });
        table.Play("press TsunamiButton", "click LandGrid4");
        AssertEnded(table, "レヴィアス 勝利", "基地沈没");
    }

    // the Leviath preys on the last ship at sea
    static Table LastShipPreyedOn()
    {
        Table table = TableHelpers.LeviathsTurn(m =>
        {
            // Only ship 3 is at sea, on 14 beside the Leviath on 13.
            m.myGameStates.shipPosition = new[] { 0, 0, 0, 14 };
            m.myGameStates.leviathPosition = 13;
        });
        table.Play("press PredateButton", "click SeaGrid14", "press ConfirmButton");
        return table;
    }

    [Fact]
    public void NoShipAtSeaEndsTheGame()
    {
        AssertEnded(LastShipPreyedOn(), "レヴィアス 勝利", "全滅");
    }

    [Fact]
    public void TheDeckRunningOutEndsTheGame()
    {
        Table table = BobDiscards(m =>
        {
            // Every card placed between 100 and the top is removed. Bob's draw then empties the
            // deck, the count shows 0, and the Leviath wins.
            int[] cards = m.myGameStates.cardPosition;
            for (int i = 0; i < cards.Length; i++)
                if (cards[i] > 100 && cards[i] < cards.Max())
                    cards[i] = -1;
        });
        Assert.Equal("残0枚", table.Text("GameUI/DeckLeftNum"));
        AssertEnded(table, "レヴィアス 勝利", "進化完了");
    }

    [Fact]
    public void AClickOnTheEndCanvasReturnsToTheRoomForANewGame()
    {
        Table table = LastShipPreyedOn();
        // Clicking the end canvas shows the room UI and hides the game UI. GameStartButton then
        // starts afresh with turn 5, the starting ship places, an empty log and the Leviath's
        // first-turn cockpit.
        table.Play("click GameEndCanvas");
        Assert.True(table.Scene.RoomUI.activeSelf);
        Assert.False(table.Scene.GameUI.activeSelf);
        Assert.DoesNotContain("GameEndCanvas/", table.Run("screen"));

        table.Play("press GameStartButton");
        GameStates state = table.Manager.myGameStates;
        Assert.Equal(5, state.turnOrder.Peek());
        Assert.Equal(new[] { 0, 4, 10, 14 }, state.shipPosition);
        Assert.Equal("", state.LogText);
        Assert.EndsWith("up", table.Piece("LeviathIcon"));
        Assert.Contains("LeviathFirstTurnCockpit(Clone)/ToDoExplain", table.Run("screen"));
    }
}
