/*
 * Plays the Leviath player's turns and checks energy, position, flooded lands, levee places,
 * mines, cards and the log after each. It covers the first placement, the normal turn's hide,
 * predate, move and tsunami actions, and the evolution cards. It also covers the on-mine turn and
 * the awakening cards. Most tests start from TableHelpers.LeviathsTurn, whose callback rearranges
 * the manager's state before the turn is played. Awakening also pushes turn 7 and uses
 * OnTopOfAwakeningPile to choose the card drawn. A finished normal turn is recognised by
 * turnOrder.Peek() giving 2. The on-mine and awakening turns give 0 instead.
 */
using System;
using System.Linq;
using Xunit;

public class LeviathTurnTests
{
    /// <summary>
    /// Reads the explanation text of the named cockpit's clone, the normal-turn cockpit by default.
    /// </summary>
    static string Explain(Table table, string cockpit = "LeviathNormalTurnCockpit") => table.Text(cockpit + "(Clone)/ToDoExplain");

    // the card goes on top of the awakening pile (the highest place among 51-65 is drawn first)
    static void OnTopOfAwakeningPile(GameStates state, int card)
    {
        // Cards 51 to 65 are ordered by their place, and the last one is the top. Swapping places
        // with it puts the given card on top and the old top where that card was, so after two
        // calls the second card is on top.
        int top = Enumerable.Range(51, 15).OrderBy(i => state.cardPosition[i]).Last();
        (state.cardPosition[top], state.cardPosition[card]) = (state.cardPosition[card], state.cardPosition[top]);
    }

    [Fact]
    public void FirstTurnPlacesTheLeviathOn27Or29Or31()
    {
        Table table = TableHelpers.Start();
        // SeaGrid28 is not one of the starting grids, so confirming leaves the position at 0. 31
        // is accepted, and ResetButton clears it back to 0.
        table.Play("click SeaGrid28", "press ConfirmButton");
        Assert.Equal(0, table.Manager.myGameStates.leviathPosition);
        table.Play("click SeaGrid31");
        Assert.Equal(31, table.Manager.myGameStates.leviathPosition);
        table.Play("press ResetButton");
        Assert.Equal(0, table.Manager.myGameStates.leviathPosition);
        Assert.Equal("レヴィアスの初期位置 / (27,29,31) / を選んでください", Explain(table, "LeviathFirstTurnCockpit"));
        table.Play("click SeaGrid27", "press ConfirmButton");
        GameStates state = table.Manager.myGameStates;
        Assert.Equal(27, state.leviathPosition);
        // The log names all three grids rather than the one chosen, and turn 1 follows.
        Assert.Equal("レヴィアスは27,29,31の何処かにいる", state.LogText);
        Assert.Equal(1, state.turnOrder.Peek());
    }

    [Theory]
    [InlineData(2, 4)]
    [InlineData(6, 7)]
    public void HidingGainsTwoEnergyUpToSeven(int energy, int after)
    {
        // Hiding adds two energy, capped at seven: 2 gives 4 and 6 gives 7. Reset restores the old
        // energy, and confirming applies it again and passes to turn 2.
        Table table = TableHelpers.LeviathsTurn(m => m.myGameStates.leviathEnergy = energy);
        table.Play("press HideoutButton");
        Assert.Equal(after, table.Manager.myGameStates.leviathEnergy);
        table.Play("press ResetButton");
        Assert.Equal(energy, table.Manager.myGameStates.leviathEnergy);
        table.Play("press HideoutButton", "press ConfirmButton");
        Assert.Equal(after, table.Manager.myGameStates.leviathEnergy);
        Assert.EndsWith("\nレヴィアスは沈黙している", table.Manager.myGameStates.LogText);
        Assert.Equal(2, table.Manager.myGameStates.turnOrder.Peek());
    }

    [Fact]
    public void PredationSendsAShipNextToTheLeviathBackToPort()
    {
        Table table = TableHelpers.LeviathsTurn(m => m.myGameStates.leviathPosition = 13);
        // From 13, SeaGrid10 is refused; the ship on 14 is preyed on and sent back to 0, and
        // energy ends at 5.
        table.Play("press PredateButton", "click SeaGrid10", "click SeaGrid14", "press ConfirmButton");
        GameStates state = table.Manager.myGameStates;
        Assert.Equal(new[] { 0, 4, 10, 0 }, state.shipPosition);
        Assert.Equal(5, state.leviathEnergy);
        Assert.EndsWith("\n14の船が捕食された", state.LogText);
    }

    [Fact]
    public void MovingTakesUpToThreeStepsAroundMinesForTwoEnergy()
    {
        Table table = TableHelpers.LeviathsTurn(m => m.myGameStates.leviathEnergy = 4);
        // With mine 0 on 20 the path runs 29 to 28, refuses 20, then goes to 27 and 26. The fourth
        // step to 18 is refused after three steps, and confirming costs 2 energy, 4 to 2.
        table.Play("press MoveButton", "click SeaGrid28", "click SeaGrid20", "click SeaGrid27", "click SeaGrid26", "click SeaGrid18");
        Assert.Equal(26, table.Manager.myGameStates.leviathPosition);
        Assert.Equal("行動を確定してください", Explain(table));
        Assert.Contains("(-7.75, 0.00, -1.00)", table.Piece("LeviathIcon"));
        table.Play("press ConfirmButton");
        Assert.Equal(2, table.Manager.myGameStates.leviathEnergy);
        Assert.EndsWith("\nレヴィアスは最大3マス移動した", table.Manager.myGameStates.LogText);
    }

    [Theory]
    [InlineData(11, true, 31, "\nA地点が津波により沈没した")]
    [InlineData(41, false, 31, "\nA地点への津波を堤防が防いだ")]
    public void TsunamiFloodsTheLandUnlessItsBuiltLeveeStopsIt(int levee, bool flooded, int leveeAfter, string log)
    {
        // From 21 with three energy, LandGrid2 is refused and land 0 is hit, and the tsunami
        // spends all three. Levee 0 ends on 31 either way. On 11 the land floods; built on 41, the
        // levee stops the wave.
        Table table = TableHelpers.LeviathsTurn(m => { m.myGameStates.leviathPosition = 21; m.myGameStates.leviathEnergy = 3; m.myGameStates.LeveeTilePosition[0] = levee; });
        table.Play("press TsunamiButton", "click LandGrid2", "click LandGrid0");
        GameStates state = table.Manager.myGameStates;
        Assert.Equal(flooded, state.landFlooded[0]);
        Assert.Equal(leveeAfter, state.LeveeTilePosition[0]);
        Assert.Equal(0, state.leviathEnergy);
        Assert.EndsWith(log, state.LogText);
        Assert.Equal(2, state.turnOrder.Peek());
    }

    [Fact]
    public void TsunamiReachesTheNextLandBehindAFloodedOneAndNothingOutOfReach()
    {
        // Land 0 is already flooded, so the wave from 8 passes it and floods land 1. From the
        // default position no land is in reach, and ResetButton leaves the energy at 3.
        Table table = TableHelpers.LeviathsTurn(m => { m.myGameStates.leviathPosition = 8; m.myGameStates.leviathEnergy = 3; m.myGameStates.landFlooded[0] = true; });
        table.Play("press TsunamiButton", "click LandGrid0", "click LandGrid1");
        Assert.Equal(new[] { true, true, false, false, false }, table.Manager.myGameStates.landFlooded);

        table = TableHelpers.LeviathsTurn(m => m.myGameStates.leviathEnergy = 3);
        table.Play("press TsunamiButton");
        Assert.Equal("攻撃できる陸地がありません / やり直してください", Explain(table));
        table.Play("press ResetButton");
        Assert.Equal(3, table.Manager.myGameStates.leviathEnergy);
    }

    [Fact]
    public void ShortEnergyTurnsOffTsunamiAndMoveAndNoShipInReachCannotBePreyedOn()
    {
        // Tsunami spends 3 and a move 2 in the other tests. At 1 energy both buttons refuse, and
        // Run returns the refusal; at 2 only the move opens. Predation still opens but finds no
        // ship in reach from the default position.
        Table table = TableHelpers.LeviathsTurn(m => m.myGameStates.leviathEnergy = 1);
        Assert.Equal("button TsunamiButton is not interactable\n", table.Run("press TsunamiButton"));
        Assert.Equal("button MoveButton is not interactable\n", table.Run("press MoveButton"));
        table.Play("press PredateButton");
        Assert.Equal("捕食できる船がありません / やり直してください", Explain(table));

        table = TableHelpers.LeviathsTurn(m => m.myGameStates.leviathEnergy = 2);
        Assert.Equal("button TsunamiButton is not interactable\n", table.Run("press TsunamiButton"));
        Assert.Contains("レヴィアスの移動先を指定してください(残3回)", table.Play("press MoveButton"));
    }

    [Fact]
    public void AncientMemoryPlaysTheTopAwakeningCard()
    {
        int material = 0;
        Table table = TableHelpers.LeviathsTurn(m =>
        {
            // Card 38 on 11 makes 1stAncientMemory playable, and card 57 on top of the awakening
            // pile is the card it plays. Levee tile 2 is built so that card has a target.
            m.myGameStates.cardPosition[38] = 11;
            OnTopOfAwakeningPile(m.myGameStates, 57);
            material = m.myGameStates.LeveeTilePosition[2];
            m.myGameStates.LeveeTilePosition[2] = 41;
        });
        table.Play("click 1stAncientMemory");
        Assert.Equal("古代の記憶を使いますか？この行動はやり直せません", Explain(table));
        table.Play("press UseCardButton");
        Assert.Equal("資材エリアに戻す堤防を選択してください", Explain(table, "AncientMemoryCockpit"));
        // ConfirmButton is not shown until a levee has been chosen.
        Assert.Equal("no button ConfirmButton is shown\n", table.Run("press ConfirmButton"));
        table.Play("click LeveeTile2", "press ConfirmButton");
        GameStates state = table.Manager.myGameStates;
        // Tile 2 returns to the place it had before it was built. Both the memory card and the
        // awakening card go to -1, the turn passes to 2, and every cockpit closes.
        Assert.Equal(material, state.LeveeTilePosition[2]);
        Assert.Equal(-1, state.cardPosition[38]);
        Assert.Equal(-1, state.cardPosition[57]);
        Assert.EndsWith("\nレヴィアスは古代の記憶を使った\nボルカルス地震により堤防が無くなった", state.LogText);
        Assert.Equal(2, state.turnOrder.Peek());
        Assert.DoesNotContain("Cockpit(Clone)", table.Run("screen"));
    }

    [Fact]
    public void VolcanusResonancePlaysTwoAwakeningCardsInTheOrderChosen()
    {
        // Card 41 on 12 makes 2ndVolcanusResonance playable. Cards 51 and 60 are moved onto the
        // awakening pile with OnTopOfAwakeningPile, 60 last.
        Table table = TableHelpers.LeviathsTurn(m => { m.myGameStates.cardPosition[41] = 12; OnTopOfAwakeningPile(m.myGameStates, 51); OnTopOfAwakeningPile(m.myGameStates, 60); });
        table.Play("click 2ndVolcanusResonance", "press UseCardButton");
        Assert.Equal("先に使用する覚醒カードを選んでください", Explain(table));
        Assert.Equal(3, table.Manager.myGameStates.leviathEnergy);
        // PredateFishes applies its +2 as soon as it is chosen, and ResetButton undoes it.
        table.Play("click PredateFishes");
        Assert.Equal(5, table.Manager.myGameStates.leviathEnergy);
        table.Play("press ResetButton");
        Assert.Equal(3, table.Manager.myGameStates.leviathEnergy);

        // Choosing QuickMove first: two steps, 29 to 28 to 27, then its own confirm. The fishes
        // card is applied next, and the log keeps the chosen order.
        table.Play("click QuickMove", "click SeaGrid28", "click SeaGrid27", "press ConfirmButton");
        Assert.Equal("エネルギーを2得ました / 行動を確定してください", Explain(table, "VolcanusResonanceCockpit"));
        table.Play("press ConfirmButton");
        GameStates state = table.Manager.myGameStates;
        Assert.Equal(27, state.leviathPosition);
        Assert.Equal(5, state.leviathEnergy);
        Assert.EndsWith("\n瞬発移動によりレヴィアスは最大2マス移動した\n魚群捕食によりレヴィアスはエネルギーを2得た", state.LogText);
        Assert.Equal(new[] { -1, -1 }, new[] { state.cardPosition[51], state.cardPosition[60] });
        Assert.Equal(2, state.turnOrder.Peek());
    }

    [Fact]
    public void SevenSunsSetsTheEnergyToSeven()
    {
        Table table = TableHelpers.LeviathsTurn(m => m.myGameStates.cardPosition[48] = 13);
        // Card 48 on 13 makes 3rdSevenSuns playable. Using and confirming it sets the energy to 7
        // and discards the card.
        table.Play("click 3rdSevenSuns", "press UseCardButton", "press ConfirmButton");
        Assert.Equal(7, table.Manager.myGameStates.leviathEnergy);
        Assert.Equal(-1, table.Manager.myGameStates.cardPosition[48]);
        Assert.EndsWith("\nレヴィアスは発光する七つの心臓を使った", table.Manager.myGameStates.LogText);
    }

    [Theory]
    [InlineData(6, true, "津波攻撃を行う陸地を選択してください / この行動はやり直せません")]
    [InlineData(5, false, "エネルギーが足りません / やり直してください")]
    public void ShigaranamiFloodsALandThroughItsLeveeForSixEnergy(int energy, bool used, string explain)
    {
        // Card 50 on 13, with land 0's levee built and the Leviath on 21. Six energy lets the card
        // flood land 0 through the levee (41 to 31) and spends all six. Five already gives a reset
        // request when the card is clicked, and nothing changes.
        Table table = TableHelpers.LeviathsTurn(m => { m.myGameStates.cardPosition[50] = 13; m.myGameStates.leviathEnergy = energy; m.myGameStates.leviathPosition = 21; m.myGameStates.LeveeTilePosition[0] = 41; });
        table.Play("click 3rdSHIGARANAMI");
        Assert.Equal(used ? "超臨界水流シガラナミを使いますか？" : explain, Explain(table));
        // Run is used and its reply ignored; only the explanation shown afterwards is checked.
        table.Run("press UseCardButton");
        Assert.Equal(explain, Explain(table));
        table.Play("click LandGrid0");
        GameStates state = table.Manager.myGameStates;
        Assert.Equal(used, state.landFlooded[0]);
        Assert.Equal(used ? 31 : 41, state.LeveeTilePosition[0]);
        Assert.Equal(used ? 0 : energy, state.leviathEnergy);
    }

    [Fact]
    public void OnAMineTheLeviathTakesOneForcedStepOffMines()
    {
        // Pushing 6 opens the on-mine turn, with the Leviath on 20 (mine 0) and mine 1 on 21.
        // SeaGrid21 is refused and 28 taken. After reset, 19 is taken and 18 refused, since only
        // one step is allowed.
        Table table = TableHelpers.LeviathsTurn(m => { m.myGameStates.turnOrder.Push(6); m.myGameStates.leviathPosition = 20; m.myGameStates.mineTilePosition[1] = 21; });
        Assert.Equal("機雷に接触しました / レヴィアスの移動先を指定してください", Explain(table, "LeviathOnMineTurnCockpit"));
        table.Play("click SeaGrid21", "click SeaGrid28");
        Assert.Equal(28, table.Manager.myGameStates.leviathPosition);
        table.Play("press ResetButton", "click SeaGrid19", "click SeaGrid18");
        Assert.Equal(19, table.Manager.myGameStates.leviathPosition);
        table.Play("press ConfirmButton");
        Assert.EndsWith("\nレヴィアスは1マス移動した", table.Manager.myGameStates.LogText);
        Assert.Equal(0, table.Manager.myGameStates.turnOrder.Peek());
    }

    // an awakening card (怪獣覚醒) was drawn: the Leviath draws from the awakening pile and plays it
    static Table Awakening(int card, Action<GameStates> arrange = null)
    {
        Table table = TableHelpers.LeviathsTurn(m =>
        {
            // Card 23 on 10 is the drawn awakening card, as it lands in IntervalAndEndTests, and
            // turn 7 is pushed above it. arrange runs last, so it can overwrite any of this.
            m.myGameStates.cardPosition[23] = 10;
            m.myGameStates.turnOrder.Push(7);
            OnTopOfAwakeningPile(m.myGameStates, card);
            arrange?.Invoke(m.myGameStates);
        });
        Assert.Equal("覚醒能力カードを引いてください", Explain(table, "LeviathAwakeningTurnCockpit"));
        table.Play("press DrawAwakeningCardButton");
        return table;
    }

    static GameStates Confirmed(Table table)
    {
        // After confirming, card 23 is discarded, no card is left on 10, and the turn passes to 0.
        table.Play("press ConfirmButton");
        GameStates state = table.Manager.myGameStates;
        Assert.Equal(-1, state.cardPosition[23]);
        Assert.DoesNotContain(10, state.cardPosition);
        Assert.Equal(0, state.turnOrder.Peek());
        return state;
    }

    [Fact]
    public void AwakeningQuickMoveMovesTwoSteps()
    {
        Table table = Awakening(51);
        // QuickMove: one step, then reset returns the Leviath to 29. Next come 28, 20 refused
        // (mine 0) and 27, and 26 is refused after two steps.
        table.Play("click SeaGrid28", "press ResetButton");
        Assert.Equal(29, table.Manager.myGameStates.leviathPosition);
        table.Play("click SeaGrid28", "click SeaGrid20", "click SeaGrid27", "click SeaGrid26");
        Assert.Equal(27, Confirmed(table).leviathPosition);
    }

    [Fact]
    public void AwakeningVolcanusQuakeReturnsABuiltLeveeToTheMaterials()
    {
        int material = 0;
        Table table = Awakening(57, s => { material = s.LeveeTilePosition[2]; s.LeveeTilePosition[2] = 41; });
        // LeveeTile1 is not built and is ignored; tile 2 on 41 goes back to its earlier place.
        table.Play("click LeveeTile1", "click LeveeTile2");
        Assert.Equal(material, Confirmed(table).LeveeTilePosition[2]);
    }

    [Fact]
    public void AwakeningPredateFishesGainsTwoEnergy()
    {
        // Two energy added to the starting energy gives 4.
        Assert.Equal(4, Confirmed(Awakening(60)).leviathEnergy);
    }

    [Fact]
    public void AwakeningYggdrasusSproutDiscardsAMaterialLevee()
    {
        GameStates state = Confirmed(Awakening(59));
        // Levee tile 0 ends on 21.
        Assert.Equal(21, state.LeveeTilePosition[0]);
        Assert.EndsWith("\n怪獣ユグドラサスの末端体により堤防資材が1つ廃棄された", state.LogText);
    }

    [Fact]
    public void AwakeningCorrosiveGustRemovesTwoStandbyMines()
    {
        GameStates state = Confirmed(Awakening(63));
        // Mines 0 and 1 stay laid on 20 and 12, and two of the standby mines on 0 go to -1.
        Assert.Equal(new[] { 20, 12, -1, -1, 0, 0, 0, 0, 0, 0 }, state.mineTilePosition);
    }

    [Fact]
    public void AwakeningClairvoyanceTurnsTheHumansHandsUpOnTheLeviathsScreen()
    {
        Table table = Awakening(65);
        GameStates state = table.Manager.myGameStates;
        // Cards placed 51-84 are the humans' hands. The test expects four, each drawn face up.
        int[] hands = Enumerable.Range(0, 66).Where(i => state.cardPosition[i] > 50 && state.cardPosition[i] < 85).ToArray();
        Assert.Equal(4, hands.Length);
        Assert.All(hands, card => Assert.EndsWith("up", table.Piece(table.Manager.GetCardName(card))));
        Assert.EndsWith("\nレヴィアスに手札を確認された", Confirmed(table).LogText);
    }

    [Fact]
    public void AwakeningExtremeTidesMovesALaidMine()
    {
        Table table = Awakening(54);
        // The mine on 20 is selected, 12 is refused as another mine, and 21 takes it. 19 is not
        // taken after the single move.
        table.Play("click SeaGrid20", "click SeaGrid12", "click SeaGrid21", "click SeaGrid19");
        Assert.Equal(new[] { 21, 12 }, Confirmed(table).mineTilePosition.Take(2));
    }
}
