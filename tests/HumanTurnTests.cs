using System.Linq;
using Xunit;

public class HumanTurnTests
{
    // Bob's turn, with the card put in his hand as a dealt game could have it
    static Table BobHolds(int card, int mines = 2, int floods = 1)
    {
        // mines and floods go straight to AtBobsTurn; the defaults of two and one are what most
        // tests expect, and single tests lower them to zero.
        Table table = TableHelpers.AtBobsTurn(mines, floods);
        // Place 53 lies in seat 1's hand range 51-54 (see Hand in IntervalAndEndTests), beside the
        // dealt cards on 51 and 52, so Bob holds three cards.
        table.Manager.myGameStates.cardPosition[card] = 53;
        return table;
    }

    /// <summary>
    /// The card is clicked by the name GetCardName gives it, then UseCardButton opens that card's
    /// cockpit; Play's output is returned to the caller.
    /// </summary>
    static string UseCard(Table table, int card) =>
        table.Play("as Bob", "click " + table.Manager.GetCardName(card), "press UseCardButton");

    [Fact]
    public void ShipsMoveTwiceToFreeAdjacentGridsAndADiscardGivesTwoMore()
    {
        Table table = TableHelpers.AtBobsTurn();
        GameStates state = table.Manager.myGameStates;
        // A second ship is put on 3. Of the clicks after selecting the ship on 4, SeaGrid3 hits
        // that occupied grid and SeaGrid7 is not taken either, so only SeaGrid5 moves ship 1,
        // giving 0, 5, 3, 14.
        state.shipPosition[2] = 3;
        table.Play("as Bob", "click SeaGrid4", "click SeaGrid3", "click SeaGrid7", "click SeaGrid5");
        Assert.Equal(new[] { 0, 5, 3, 14 }, table.Manager.myGameStates.shipPosition);
        // The icon is redrawn at grid 5, so the piece output carries the new coordinates as well
        // as the state.
        Assert.Contains("(-4.35, 4.00, -1.00)", table.Piece("ShipIcon1"));

        // ResetButton undoes this turn's moves: ship 1 is back on 4 and the explanation again
        // offers two moves.
        table.Play("press ResetButton");
        Assert.Equal(new[] { 0, 4, 3, 14 }, table.Manager.myGameStates.shipPosition);
        Assert.Equal("船を選択して移動(残2回)するか手札を1枚選んでください", table.Text("HumanTurnCockpit(Clone)/ToDoExplain"));

        // Bob's card on hand place 51 is the one discarded.
        int card = System.Array.IndexOf(table.Manager.myGameStates.cardPosition, 51);
        // Worked sequence: 4 to 5 and 5 to 6 spend the turn's two moves. The discard then grants
        // two more, spent by 6 to 7 and 7 to 15, after which only confirmation is asked for.
        string said = table.Play("click SeaGrid4", "click SeaGrid5", "click SeaGrid5", "click SeaGrid6",
            "click " + table.Manager.GetCardName(card), "press DiscardButton");
        Assert.Contains("を捨てた", said);
        Assert.Equal("船を選択して移動(残2回)するか行動を確定してください", table.Text("HumanTurnCockpit(Clone)/ToDoExplain"));
        table.Play("click SeaGrid6", "click SeaGrid7", "click SeaGrid7", "click SeaGrid15");
        Assert.Equal("行動を確定してください", table.Text("HumanTurnCockpit(Clone)/ToDoExplain"));

        // Confirming ends the turn: turnOrder's top becomes 0, the discarded card goes to -1,
        // Bob's hand is filled back to places 51 and 52, and the cockpit reference is cleared.
        table.Play("press ConfirmButton");
        state = table.Manager.myGameStates;
        Assert.Equal(new[] { 0, 15, 3, 14 }, state.shipPosition);
        Assert.Equal(0, state.turnOrder.Peek());
        Assert.Equal(-1, state.cardPosition[card]);
        Assert.Equal(new[] { 51, 52 }, state.cardPosition.Where(p => p > 50 && p < 55).OrderBy(p => p));
        Assert.True(table.Manager.myTurnCockpit == null);
    }

    [Theory]
    [InlineData(13, "\nソナーを使った\n海域[4,5,6,13]にてソナーに反応在り")]
    [InlineData(29, "\nソナーを使った\n海域[4,5,6,13]にソナー反応無し")]
    public void SonarAnswersForTheSeaAreaOfTheChosenShip(int leviathPosition, string log)
    {
        // Card 0 is the sonar. Clicking the ship on 4 asks about the area 4, 5, 6, 13, so a
        // Leviath on 13 answers and one on 29 does not. The card is spent and the turn ends
        // without a confirm press.
        Table table = BobHolds(0);
        table.Manager.myGameStates.leviathPosition = leviathPosition;
        UseCard(table, 0);
        table.Play("click SeaGrid4");
        Assert.EndsWith(log, table.Manager.myGameStates.LogText);
        Assert.Equal(-1, table.Manager.myGameStates.cardPosition[0]);
        Assert.Equal(0, table.Manager.myGameStates.turnOrder.Peek());
    }

    [Theory]
    [InlineData(29, "\n海域[4,5,6,13],[1,8,9,10],[7,14,15,16]にてソナーに反応無し")]
    [InlineData(9, "\n海域[1,8,9,10]にてソナーに反応在り")]
    public void NetworkSonarAnswersForEveryShipsAreaInOneLine(int leviathPosition, string log)
    {
        // Card 11 needs no click. One log line names the area of each ship at sea (those on 4, 10
        // and 14, not the one on 0). When the Leviath on 9 falls in [1,8,9,10], only that area is
        // named.
        Table table = BobHolds(11);
        table.Manager.myGameStates.leviathPosition = leviathPosition;
        UseCard(table, 11);
        Assert.EndsWith("\nネットワーク･ソナーを使った" + log, table.Manager.myGameStates.LogText);
        Assert.Equal(0, table.Manager.myGameStates.turnOrder.Peek());
    }

    [Theory]
    [InlineData("SeaGrid4", 9, 4)]
    [InlineData("SeaGrid20", 0, 21)]
    public void UltrasonicMineLaysAStandbyMineFromAShipOrMovesALaidOne(string first, int mine, int grid)
    {
        // Card 6: clicking the ship on 4 lays standby mine 9 there, and the later clicks leave it
        // alone. Clicking the laid mine on 20 instead selects mine 0; SeaGrid12 holds another mine
        // and is refused, and SeaGrid21 takes it.
        Table table = BobHolds(6);
        UseCard(table, 6);
        Assert.Equal("超音波機雷を使用する船または機雷を選んでください", table.Text("KANNAICockpit(Clone)/ToDoExplain"));
        table.Play("click " + first, "click SeaGrid12", "click SeaGrid21");
        Assert.Equal(grid, table.Manager.myGameStates.mineTilePosition[mine]);
        // The mine tile's drawn position equals the target grid's, with the last coordinate -1.00
        // instead of 0.00.
        Assert.Equal(table.Position("SeaGrid" + grid).Replace(" 0.00)", " -1.00)"), table.Position("MineTile" + mine));
        Assert.Equal("行動を確定してください", table.Text("KANNAICockpit(Clone)/ToDoExplain"));
        table.Play("press ConfirmButton");
        Assert.EndsWith("\n超音波機雷を使った", table.Manager.myGameStates.LogText);
        Assert.Equal(0, table.Manager.myGameStates.turnOrder.Peek());
    }

    [Fact]
    public void UltrasonicMineNeverMovesOntoAnotherMineAndWithoutMinesAsksToReset()
    {
        Table table = BobHolds(6);
        // With mine 1 moved to 21, the selected mine on 20 cannot step onto it. The refused click
        // keeps the selection, so SeaGrid19 still moves mine 0.
        table.Manager.myGameStates.mineTilePosition[1] = 21;
        UseCard(table, 6);
        table.Play("click SeaGrid20", "click SeaGrid21");
        Assert.Equal(new[] { 20, 21 }, table.Manager.myGameStates.mineTilePosition.Take(2));
        table.Play("click SeaGrid19");
        Assert.Equal(new[] { 19, 21 }, table.Manager.myGameStates.mineTilePosition.Take(2));

        table = BobHolds(6);
        // Every one of the ten mine tiles is set to -1, so the cockpit asks for a reset as soon as
        // the card is used.
        table.Manager.myGameStates.mineTilePosition = Enumerable.Repeat(-1, 10).ToArray();
        UseCard(table, 6);
        Assert.Equal("機雷がありません / やり直してください", table.Text("KANNAICockpit(Clone)/ToDoExplain"));
    }

    [Theory]
    [InlineData(1, 21)]
    [InlineData(2, 22)]
    public void YatagarasuMovesAMineUpToTwoSteps(int steps, int grid)
    {
        // Card 19: the mine on 20 is selected, and the click on 12, another mine, is refused, so
        // the explanation still names 20 with two moves left. One or two steps along 21 and 22
        // decide where it lands, while mine 1 stays on 12.
        Table table = BobHolds(19);
        UseCard(table, 19);
        table.Play("click SeaGrid20", "click SeaGrid12");
        Assert.Equal("20にある機雷の移動先を指定してください(残2回)", table.Text("YATAGARASUCockpit(Clone)/ToDoExplain"));
        table.Play(new[] { "click SeaGrid21", "click SeaGrid22" }.Take(steps).ToArray());
        table.Play("press ConfirmButton");
        GameStates state = table.Manager.myGameStates;
        Assert.Equal(new[] { grid, 12 }, state.mineTilePosition.Take(2));
        Assert.EndsWith("\n艦載ヘリ｢ヤタガラス｣を使った", state.LogText);
        Assert.Equal(-1, state.cardPosition[19]);
        Assert.Equal(0, state.turnOrder.Peek());
    }

    [Fact]
    public void YatagarasuWithNoMineLaidAsksToReset()
    {
        // With no mine laid the cockpit offers only a reset, which closes it and leaves card 19 in
        // Bob's hand on 53.
        Table table = BobHolds(19, mines: 0);
        UseCard(table, 19);
        Assert.Equal("機雷がありません / やり直してください", table.Text("YATAGARASUCockpit(Clone)/ToDoExplain"));
        table.Play("press ResetButton");
        Assert.DoesNotContain("YATAGARASUCockpit", table.Run("screen"));
        Assert.Equal(53, table.Manager.myGameStates.cardPosition[19]);
    }

    [Fact]
    public void DepartureSendsTheShipInPortToAFreeDepartureGrid()
    {
        // Card 10 sends the ship in port on 0 out. SeaGrid4 holds a ship and is ignored, while
        // SeaGrid6 is one of the two grids named in the explanation.
        Table table = BobHolds(10);
        UseCard(table, 10);
        Assert.Equal("出航する場所(2,6)を選んでください", table.Text("DepartureCockpit(Clone)/ToDoExplain"));
        table.Play("click SeaGrid4", "click SeaGrid6", "press ConfirmButton");
        GameStates state = table.Manager.myGameStates;
        Assert.Equal(new[] { 6, 4, 10, 14 }, state.shipPosition);
        Assert.EndsWith("\n出航を使った", state.LogText);
        Assert.Equal(0, state.turnOrder.Peek());
    }

    [Theory]
    [InlineData(new[] { 1, 4, 10, 14 }, "港に船がありません / やり直してください")]
    [InlineData(new[] { 0, 2, 4, 6 }, "出航できる場所がありません / やり直してください")]
    public void DepartureAsksToResetWhenNoShipCanDepart(int[] ships, string explain)
    {
        // Covers the two failures: no ship on 0, or both 2 and 6 taken. In each case a later click
        // on SeaGrid2 changes no ship.
        Table table = BobHolds(10);
        table.Manager.myGameStates.shipPosition = ships;
        UseCard(table, 10);
        Assert.Equal(explain, table.Text("DepartureCockpit(Clone)/ToDoExplain"));
        table.Play("click SeaGrid2");
        Assert.Equal(ships, table.Manager.myGameStates.shipPosition);
    }

    [Fact]
    public void ScrambleDepartsThenGivesThreeMoreMoves()
    {
        // Card 33 departs the ship on 0 to 2, then opens the normal move cockpit with five moves.
        // 2 to 1 and 1 to 9 use two of them before confirming.
        Table table = BobHolds(33);
        UseCard(table, 33);
        table.Play("click SeaGrid2");
        Assert.Equal("船を選択して移動(残5回)するか行動を確定してください", table.Text("HumanTurnCockpit(Clone)/ToDoExplain"));
        table.Play("click SeaGrid2", "click SeaGrid1", "click SeaGrid1", "click SeaGrid9", "press ConfirmButton");
        GameStates state = table.Manager.myGameStates;
        Assert.Equal(new[] { 9, 4, 10, 14 }, state.shipPosition);
        Assert.EndsWith("\nスクランブルを使った", state.LogText);
        Assert.Equal(-1, state.cardPosition[33]);
    }

    [Fact]
    public void ScrambleOffersToContinueWithMovesWhenNothingCanDepart()
    {
        Table table = BobHolds(33);
        // Moving ship 0 off the port leaves nothing to depart. ContinueButton skips straight to
        // the five moves, and the card is already counted as used.
        table.Manager.myGameStates.shipPosition[0] = 1;
        UseCard(table, 33);
        Assert.Equal("港に船がありません / 移動のみ行いますか？", table.Text("ScrambleCockpit(Clone)/ToDoExplain"));
        table.Play("press ContinueButton");
        Assert.Equal("船を選択して移動(残5回)するか行動を確定してください", table.Text("HumanTurnCockpit(Clone)/ToDoExplain"));
        Assert.Equal(-1, table.Manager.myGameStates.cardPosition[33]);
    }

    [Fact]
    public void LeveeBuildingBuildsAMaterialLevee()
    {
        // Card 8: clicking levee tile 2 puts it on place 41 and redraws it there, and the turn
        // ends at once.
        Table table = BobHolds(8, floods: 0);
        int[] levee = table.Manager.myGameStates.LeveeTilePosition;
        UseCard(table, 8);
        Assert.Equal("建設する堤防を選んでください / この行動はやり直せません", table.Text("HumanTurnCockpit(Clone)/ToDoExplain"));
        Assert.Contains("(-5.40, -3.80, -1.00)", table.Piece("LeveeTile0"));
        table.Play("click LeveeTile2");
        GameStates state = table.Manager.myGameStates;
        Assert.Equal(41, state.LeveeTilePosition[2]);
        Assert.Contains("(-8.40, -3.80, -1.00)", table.Piece("LeveeTile2"));
        Assert.EndsWith("\n堤防建設を使った", state.LogText);
        Assert.Equal(0, state.turnOrder.Peek());
    }

    [Fact]
    public void LeveeBuildingWithTwoBuiltSwapsOneOfThem()
    {
        Table table = BobHolds(8, floods: 0);
        // Places 41 and 42 are both taken, so building tile 3 (on 12) asks which built levee to
        // swap. Choosing tile 1 moves tile 3 to 42 and tile 1 to 12, giving 41, 12, 11, 42, 13.
        table.Manager.myGameStates.LeveeTilePosition = new[] { 41, 42, 11, 12, 13 };
        UseCard(table, 8);
        table.Play("click LeveeTile3");
        Assert.Equal("入れ替える堤防を選んでください / この行動はやり直せません", table.Text("HumanTurnCockpit(Clone)/ToDoExplain"));
        table.Play("click LeveeTile1");
        Assert.Equal(new[] { 41, 12, 11, 42, 13 }, table.Manager.myGameStates.LeveeTilePosition);
    }

    [Fact]
    public void RestorationDroneRestoresABrokenLeveeThenBuilds()
    {
        Table table = BobHolds(21, floods: 0);
        // Tile 1 on 31 is the levee to restore; after that, tile 3 is built on 41. The assertion
        // pins only the set of places left, and with tiles 0, 2 and 4 unchanged, tile 1 must end
        // on 13.
        table.Manager.myGameStates.LeveeTilePosition = new[] { 11, 31, 12, 13, 14 };
        UseCard(table, 21);
        Assert.Equal("復旧する堤防を選んでください", table.Text("HumanTurnCockpit(Clone)/ToDoExplain"));
        table.Play("click LeveeTile1");
        Assert.Equal("建設する堤防を選んでください / この行動はやり直せません", table.Text("HumanTurnCockpit(Clone)/ToDoExplain"));
        table.Play("click LeveeTile3");
        GameStates state = table.Manager.myGameStates;
        Assert.Equal(41, state.LeveeTilePosition[3]);
        Assert.Equal(new[] { 11, 12, 13, 14 }, state.LeveeTilePosition.Where(p => p != 41).OrderBy(p => p));
        Assert.EndsWith("\n復旧ドローンを使った", state.LogText);
        Assert.Equal(0, state.turnOrder.Peek());
    }

    [Fact]
    public void RestorationDroneOnlyBuildsWhenNoLeveeCanBeRestored()
    {
        // the broken levee stands on a flooded land
        Table table = BobHolds(21, floods: 1);
        // The flood leaves nothing to restore, so ContinueButton goes straight to building. The
        // tile is found by its place 11 rather than by a fixed index.
        UseCard(table, 21);
        Assert.Equal("復旧できる堤防がありません / 堤防建設のみ行いますか？", table.Text("HumanTurnCockpit(Clone)/ToDoExplain"));
        int material = System.Array.IndexOf(table.Manager.myGameStates.LeveeTilePosition, 11);
        table.Play("press ContinueButton", "click LeveeTile" + material);
        GameStates state = table.Manager.myGameStates;
        Assert.Equal(41, state.LeveeTilePosition[material]);
        Assert.EndsWith("\n復旧ドローンを使った", state.LogText);
    }
}
