/*
 * Holds the whole networked board state in one GameStates object, builds it at game start,
 * advances it at the end of each turn, and redraws every board piece from it. InitgGameState and
 * TurnIntervalProcess write into myGameStates. They then broadcast the full state to all clients,
 * the sender included, and follow it with a second RPC that calls RetentGameStates. Each client
 * copies the received arrays, runs UpdateGameUI, and finds its seat by Photon actor number.
 * UpdateGameUI lays out player boards before cards because card positions are computed from board
 * transforms, and it opens a turn cockpit when the top of the turn stack names the local seat.
 * Seat 0 is Leviath and seats 1 to 4 are humans; each card's position is an integer code for deck,
 * discard, hand slot or special slot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;
using System.Linq;

/// <summary>
/// GetSeaGridPosition, GetSeaGridAngle, GetAdjacentSeaGrids, GetCardAlias and RetentGameStates are
/// called unqualified and are not declared in this class, so they come from the base class.
/// </summary>
public class GameStateManager : MonoBehaviourPunCallbacksLeviathUtilities
{
    /// <summary>
    /// Single state object that every method here reads and writes. RpcSendAllGameStates replaces
    /// its arrays with copies of the received ones, so any array reference taken before a broadcast
    /// stops matching the live state.
    /// </summary>
    public GameStates myGameStates = new GameStates(true); 
    /// <summary>
    /// Seat 0 is Leviath and seats 1..MaxPlayers-1 are humans, which is why the human loops start
    /// at 1 and the hand layout loop runs MaxPlayers - 1 times with board index i+1.
    /// </summary>
    static int MaxPlayers = 5; //最大プレイ人数

    /// <summary>
    /// Indexed by seat. PlayerBoardsAdapt moves and scales these boards, and CardMoving then places
    /// special and hand cards relative to their transforms.
    /// </summary>
    [SerializeField] GameObject[] playerBoard = new GameObject[MaxPlayers];
    [SerializeField] Text[] playerName = new Text[MaxPlayers];

    /// <summary>
    /// The first leviathEnergy tiles are switched on and the rest off, so at most seven energy
    /// units can be shown.
    /// </summary>
    [SerializeField] EnergyMoveController[] myLeviathEnergy = new EnergyMoveController[7];
    [SerializeField] ShipMoveController[] myShipIcon = new ShipMoveController[4];
    /// <summary>
    /// MineMoving uses the same index for this array and mineTilePosition, so mineTilePosition
    /// needs at least as many entries as there are tiles.
    /// </summary>
    [SerializeField] MineMoveController[] myMineTile = new MineMoveController[10];
    [SerializeField] FloodMoveController[] myFloodTile = new FloodMoveController[5];
    /// <summary>
    /// Indexed like LeveeTilePosition in LeveeMoving, one tile per levee value.
    /// </summary>
    [SerializeField] public LeveeMoveController[] myLeveeTile = new LeveeMoveController[5];
    /// <summary>
    /// CardMoving indexes this with every index of cardPosition, so it must be at least as long as
    /// cardPosition.
    /// </summary>
    [SerializeField] CardMoveController[] myCard = new CardMoveController[66];
    [SerializeField] Text mineStandbyNum;
    [SerializeField] Text deckLeftNum;
    [SerializeField] Text LeviathActLog;
    [SerializeField] LeviathMoveController myLeviathIcon;

    /// <summary>
    /// Set to true whenever a cockpit is created. While it is true, UpdateGameUI skips
    /// InstanceCockpit, so redraws during a turn do not stack a second cockpit.
    /// </summary>
    public bool nowMyTurnBool;
    public GameObject myTurnCockpit;
    [SerializeField] GameObject myleviathFirstTurnCockpit;
    [SerializeField] GameObject myHumanTurnCockpit;
    [SerializeField] GameObject myleviathNormalTurnCockpit;
    [SerializeField] GameObject myleviathOnMineTurnCockpit;
    [SerializeField] GameObject myleviathAwakeningTurnCockpit;
    /// <summary>
    /// UpdateGameUI also reads whether this is active and uses it to reveal Leviath's position to
    /// every seat once the game has ended.
    /// </summary>
    [SerializeField] public GameObject myGameEndCanvas;
    [SerializeField] ScrollRect myScrollRect;

    
//▼▼▼　　　　ゲーム全体の初期化　　　　▼▼▼
    public void InitgGameState(int addMineNum, int addFloodNum, int leviathPlayer)
    {
        // Seats are filled in PlayerList order, and then seat 0 and seat leviathPlayer swap names
        // and IDs so the chosen player takes the Leviath seat; leviathPlayer has to be a valid
        // seat index.
        Photon.Realtime.Player[] membersArgu = PhotonNetwork.PlayerList;
        int playerMemberCountArgu = membersArgu.Length;

    //参加者シャッフル
        for(int i = 0; i < membersArgu.Length; i++)
        {
            // Seats past the player count keep the values GameStates(true) gave them;
            // PlayerBoardsAdapt hides any seat whose ID is -1.
            myGameStates.memberName[i] = membersArgu[i].NickName;
            myGameStates.memberID[i] = membersArgu[i].ActorNumber;
        }

        string valueToChangeN = myGameStates.memberName[0];
        myGameStates.memberName[0] = myGameStates.memberName[leviathPlayer];
        myGameStates.memberName[leviathPlayer] = valueToChangeN;

        int valueToChangeID = myGameStates.memberID[0];
        myGameStates.memberID[0] = myGameStates.memberID[leviathPlayer];
        myGameStates.memberID[leviathPlayer] = valueToChangeID;
//ターン
        myGameStates.turnOrder = new Stack<int>(); //順番を伝えるStack
        for(int i = 80; i > 0; i--)
        { //人間とレヴィアスが交互にくるよ
            if(i % 2 == 0)
            {
                myGameStates.turnOrder.Push(0); // 0:レヴィアスターン
            }
            else
            {
                myGameStates.turnOrder.Push(i / 2 % (playerMemberCountArgu - 1) + 1);
            }
        }
        // Pushed last so the first Peek sees it. Turn codes used in this class: 0 Leviath normal
        // turn, 1 to 4 human seats, 5 Leviath first turn, 6 Leviath on a mine, 7 Leviath
        // awakening, -1 game over.
        myGameStates.turnOrder.Push(5); // 5:レヴィアスの初ターン
//位置ランダマイズ
        myGameStates.leviathPosition = 0; //レヴィアス出現位置
        myGameStates.leviathEnergy = 2; //遊戯王のLP的なやつ
        // Ship 0 starts at 0, and CheckNoneShip counts only positions 1..32 as ships at sea.
        myGameStates.shipPosition[0] = 0;
        myGameStates.shipPosition[1] = 4;
        myGameStates.shipPosition[2] = 10;
        myGameStates.shipPosition[3] = 14;

        // Mine code 0 means the standby pile, which MineMoving draws at a fixed spot and counts.
        // An addMineNum of 1 places a mine at 20, and 2 or more also places one at 12; higher
        // values add nothing further.
        for(int i = 0; i < myGameStates.mineTilePosition.Length; i++)
        {
            myGameStates.mineTilePosition[i] = 0;
        }
        if (addMineNum > 0)
        {
            myGameStates.mineTilePosition[0] = 20;
            if (addMineNum > 1)
            {
                myGameStates.mineTilePosition[1] = 12;
            }
        }

        for(int i = 0; i < myGameStates.landFlooded.Length; i++)
        {
            myGameStates.landFlooded[i] = false;
        }

        // Gives every levee a distinct start value from 11 up to 11 + length - 1 in random order,
        // for example 11 to 15 for five levees. The flood loop below indexes this array by land
        // index, so its length must match landFlooded.
        int[] IndexArgu = ShuffleArray(myGameStates.LeveeTilePosition.Length);
        for(int i = 0; i < myGameStates.LeveeTilePosition.Length; i++)
        {
            myGameStates.LeveeTilePosition[i] = IndexArgu[i] + 11;
        }

        // The first addFloodNum entries of a fresh permutation choose distinct lands to flood, and
        // addFloodNum must not exceed landFlooded.Length. Each flooded land's levee is set to 30,
        // which LeveeMoving later spreads to free values 31, 32 and so on.
        IndexArgu = ShuffleArray(myGameStates.landFlooded.Length);
        for(int i = 0; i < addFloodNum; i++)
        {
            myGameStates.landFlooded[IndexArgu[i]] = true; // 浸水状態
            myGameStates.LeveeTilePosition[IndexArgu[i]] = 30;
        }

        myGameStates.LogText = "";
//山札作成
        for(int i = 0; i < myGameStates.cardPosition.Length; i++)
        {
            myGameStates.cardPosition[i] = -1; // -1:捨て場
        }
        // Deck codes are above 100, and drawCard always takes the largest remaining code, so
        // higher codes are drawn earlier. Indices 25..35 receive 101..111 in random order, which
        // forms the bottom of the deck.
        IndexArgu = ShuffleArray(11);
        for(int i = 0; i < IndexArgu.Length; i++)
        {
            myGameStates.cardPosition[i + 25] = IndexArgu[i] + 101;
        }
        {
            // Code 114 goes to index 48 or 50 with equal chance; it becomes special card 13 when
            // 115 is drawn.
            int temp = Random.Range(0,2);
            if(temp == 0)
            {
                myGameStates.cardPosition[48] = 114;
            }
            else if (temp == 1)
            {
                myGameStates.cardPosition[50] = 114;
            }
        }
        // Indices 17..23 receive 115..121 in random order.
        IndexArgu = ShuffleArray(7);
        for(int i = 0; i < IndexArgu.Length; i++)
        {
            myGameStates.cardPosition[i + 17] = IndexArgu[i] + 115;
        }
        // 123 sits between the 115..121 and 124..128 groups; drawing 124 turns it into special
        // card 12.
        myGameStates.cardPosition[41] = 123;
        // Indices 11..15 receive 124..128 in random order.
        IndexArgu = ShuffleArray(5);
        for(int i = 0; i < IndexArgu.Length; i++)
        {
            myGameStates.cardPosition[i + 11] = IndexArgu[i] + 124;
        }
        // Drawing 131 turns this 130 into special card 11.
        myGameStates.cardPosition[38] = 130;
        // For n players this fills indices 5-n..10 with codes 131..136+n. For example, n = 5 fills
        // 0..10 with 131..141, and n = 2 fills 3..10 with 131..138.
        IndexArgu = ShuffleArray(6 + playerMemberCountArgu);
        for(int i = 0; i < IndexArgu.Length; i++)
        {
            myGameStates.cardPosition[i + 5 - playerMemberCountArgu] = IndexArgu[i] + 131;
        }

        // Deals the highest codes of the 131 group as starting hands, using hand code 10*seat + 40
        // + slot (51 is seat 1, slot 1). With 2 players, seat 1 gets three cards (136..138 become
        // 51..53) and 131..135 stay in the deck. With 5 players, 134..141 become two cards each
        // for seats 1 to 4, and 131..133 stay.
        for (int i = 0; i < myGameStates.cardPosition.Length; i++)
        {
            if (playerMemberCountArgu == 2)
            {
                if(myGameStates.cardPosition[i] == 136)
                {
                    myGameStates.cardPosition[i] = 51;
                }
                if(myGameStates.cardPosition[i] == 137)
                {
                    myGameStates.cardPosition[i] = 52;
                }
                if(myGameStates.cardPosition[i] == 138)
                {
                    myGameStates.cardPosition[i] = 53;
                }
            }
            else if (playerMemberCountArgu == 3)
            {
                if(myGameStates.cardPosition[i] == 136)
                {
                    myGameStates.cardPosition[i] = 51;
                }
                if(myGameStates.cardPosition[i] == 137)
                {
                    myGameStates.cardPosition[i] = 52;
                }
                if(myGameStates.cardPosition[i] == 138)
                {
                    myGameStates.cardPosition[i] = 61;
                }
                if(myGameStates.cardPosition[i] == 139)
                {
                    myGameStates.cardPosition[i] = 62;
                }
            }
            else if (playerMemberCountArgu == 4)
            {
                if(myGameStates.cardPosition[i] == 135)
                {
                    myGameStates.cardPosition[i] = 51;
                }
                if(myGameStates.cardPosition[i] == 136)
                {
                    myGameStates.cardPosition[i] = 52;
                }
                if(myGameStates.cardPosition[i] == 137)
                {
                    myGameStates.cardPosition[i] = 61;
                }
                if(myGameStates.cardPosition[i] == 138)
                {
                    myGameStates.cardPosition[i] = 62;
                }
                if(myGameStates.cardPosition[i] == 139)
                {
                    myGameStates.cardPosition[i] = 71;
                }
                if(myGameStates.cardPosition[i] == 140)
                {
                    myGameStates.cardPosition[i] = 72;
                }
            }
            else if (playerMemberCountArgu == 5)
            {
                if(myGameStates.cardPosition[i] == 134)
                {
                    myGameStates.cardPosition[i] = 51;
                }
                if(myGameStates.cardPosition[i] == 135)
                {
                    myGameStates.cardPosition[i] = 52;
                }
                if(myGameStates.cardPosition[i] == 136)
                {
                    myGameStates.cardPosition[i] = 61;
                }
                if(myGameStates.cardPosition[i] == 137)
                {
                    myGameStates.cardPosition[i] = 62;
                }
                if(myGameStates.cardPosition[i] == 138)
                {
                    myGameStates.cardPosition[i] = 71;
                }
                if(myGameStates.cardPosition[i] == 139)
                {
                    myGameStates.cardPosition[i] = 72;
                }
                if(myGameStates.cardPosition[i] == 140)
                {
                    myGameStates.cardPosition[i] = 81;
                }
                if(myGameStates.cardPosition[i] == 141)
                {
                    myGameStates.cardPosition[i] = 82;
                }
            }
        }

        // Indices 51..65 receive codes 21..35 in random order, and then nine of them go to the
        // discard pile. That leaves six, at indices 51, 52, 57, 58, 60 and 61, which CardMoving
        // shows face down at the local discard spot.
        IndexArgu = ShuffleArray(15);
        for(int i = 0; i < 15; i++)
        {
            myGameStates.cardPosition[i + 51] = IndexArgu[i] + 21;
        }
        myGameStates.cardPosition[51+2] = -1;
        myGameStates.cardPosition[51+3] = -1;
        myGameStates.cardPosition[51+4] = -1;
        myGameStates.cardPosition[51+5] = -1;
        myGameStates.cardPosition[51+8] = -1;
        myGameStates.cardPosition[51+11] = -1;
        myGameStates.cardPosition[51+12] = -1;
        myGameStates.cardPosition[51+13] = -1;
        myGameStates.cardPosition[51+14] = -1;
        //初期化終了
        SendAllGameStates();
        base.photonView.RPC("RpcRetentGameStates", RpcTarget.All);
    }

//▼▼▼　　　　乱数配列生成　　　　▼▼▼
    public int[] ShuffleArray(int length)
    {
        // Fisher-Yates shuffle over the values 0..length-1. Lengths 0 and 1 skip the swap loop and
        // return the identity array.
        int[] intArray = new int[length];
        for (int i = 0; i < length; i++)
        {
            intArray[i] = i;
        }
        for (int i = length-1; i > 0; i--)
        {
            // With int arguments Random.Range excludes the upper bound, so temp is in 0..i. For
            // length 3, i = 2 swaps slot 2 with any of slots 0..2, then i = 1 swaps slot 1 with
            // slot 0 or 1.
            int temp = Random.Range(0,i + 1);
            int valueToChange = intArray[i];
            intArray[i] = intArray[temp];
            intArray[temp] = valueToChange;
        }
        return intArray;
    }

//▼▼▼　　　　ゲーム盤UI更新　　　　▼▼▼
    public void UpdateGameUI()
    {
        // Stays -1 if the local actor number is not in memberID.
        int mySeatNum = -1;
        int myActorNumberArgu = PhotonNetwork.LocalPlayer.ActorNumber;
        for(int i = 0; i < myGameStates.memberID.Length; i++)
        {
            if(myGameStates.memberID[i] == myActorNumberArgu)
            {
                mySeatNum = i;
            }
        }
        // Must run before CardMoving, which computes special and hand card positions from the
        // board transforms set here.
        PlayerBoardsAdapt(mySeatNum);

        //レヴィアスが見えるのはレヴィアスモニタかゲーム終了時
        myLeviathIcon.LeviathMovetoSeaCoordinate(myGameStates.leviathPosition, mySeatNum == 0 || myGameEndCanvas.activeSelf);

        // Example: with leviathEnergy 2, tiles 0 and 1 are on and tiles 2 to 6 are off.
        for(int i = 0; i < myLeviathEnergy.Length; i++)
        {
            if(i < myGameStates.leviathEnergy)
            {
                myLeviathEnergy[i].EnergyTileMove(true);
            }
            else
            {
                myLeviathEnergy[i].EnergyTileMove(false);
            }
        }
        for(int i = 0; i < myShipIcon.Length; i++)
        {
            myShipIcon[i].IconMovetoSeaCoordinate( myGameStates.shipPosition[i] );
        }

        // Also refreshes the standby mine count text.
        MineMoving();

        for(int i = 0; i < myFloodTile.Length; i++)
        {
            myFloodTile[i].FloodTileMove(myGameStates.landFlooded[i]);
        }

        // LeveeMoving also writes the stepped levee values back into myGameStates.
        LeveeMoving(mySeatNum);

        CardMoving(mySeatNum);

        LeviathActLog.text = myGameStates.LogText;
        // Only builds a cockpit when none is open, and InstanceCockpit itself decides whether the
        // current turn belongs to this seat.
        if (!nowMyTurnBool)
        {
            InstanceCockpit(mySeatNum);
        }

    }//Update

//▼▼▼　　　　プレイヤーボード配置　　　　▼▼▼
    void PlayerBoardsAdapt(int mySeatNumArgu)
    {
        // Every name is reset to normal first, so only the seat of the current turn is emphasised
        // below.
        for(int i = 0; i < MaxPlayers; i++)
        {
            playerName[i].text = myGameStates.memberName[i];
            playerName[i].fontStyle = FontStyle.Normal;
            if(myGameStates.memberID[i] != -1)
            {
                playerBoard[i].SetActive(true);
            }
            else
            {
                playerBoard[i].SetActive(false);
            }
        }
        // Turn codes 0, 5, 6 and 7 all belong to seat 0. Code -1 matches no branch, so no name is
        // emphasised after the game ends.
        int turnArgu = myGameStates.turnOrder.Peek();
        if((turnArgu == 0) || (turnArgu == 5) || (turnArgu == 6) || (turnArgu == 7))
        {
            playerName[0].fontStyle = FontStyle.BoldAndItalic;
        }
        else if(turnArgu == 1)
        {
            playerName[1].fontStyle = FontStyle.BoldAndItalic;
        }
        else if(turnArgu == 2)
        {
            playerName[2].fontStyle = FontStyle.BoldAndItalic;
        }
        else if(turnArgu == 3)
        {
            playerName[3].fontStyle = FontStyle.BoldAndItalic;
        }
        else if(turnArgu == 4)
        {
            playerName[4].fontStyle = FontStyle.BoldAndItalic;
        }

        // On the Leviath monitor, Leviath's board is shown large at the bottom, and seats 1 to 4
        // are small in a column at x = 1.5, from y = 4 down to y = -0.5.
        if (mySeatNumArgu == 0) //レヴィアスモニタ
        {
            playerBoard[0].transform.localPosition = new Vector3(1f, -4.3f, 0);
            playerBoard[0].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            playerBoard[1].transform.localPosition = new Vector3(1.5f, 4f, 0);
            playerBoard[1].transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
            playerBoard[2].transform.localPosition = new Vector3(1.5f, 2.5f, 0);
            playerBoard[2].transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
            playerBoard[3].transform.localPosition = new Vector3(1.5f, 1f, 0);
            playerBoard[3].transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
            playerBoard[4].transform.localPosition = new Vector3(1.5f, -0.5f, 0);
            playerBoard[4].transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
        }
        else //プレイヤーモニタ
        {

            // On a human monitor, Leviath's board goes to the top, and the local seat's board is
            // shown large at the bottom.
            playerBoard[0].transform.localPosition = new Vector3(1f, 3f, 0);
            playerBoard[0].transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            playerBoard[mySeatNumArgu].transform.localPosition = new Vector3(1f, -4.3f, 0);
            playerBoard[mySeatNumArgu].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            // Counts occupied seats, Leviath included.
            int count = 0;
            for(int i = 0; i < MaxPlayers; i++)
            {
                if(myGameStates.memberID[i] != -1)
                {
                    count++;
                }
            }
            // Places the other count - 2 humans by stepping seat numbers down from the local seat
            // and wrapping below 1 to count - 1, at y = -2, -0.5, 1. For example, count 4 with
            // local seat 2 puts seat 1 at y = -2 and seat 3 at y = -0.5. This assumes the occupied
            // seats are 0..count-1.
            for(int i = 0; i < count - 2; i++)
            {
                mySeatNumArgu--;
                if(mySeatNumArgu < 1 )
                {
                    mySeatNumArgu = count -1;
                }
                playerBoard[mySeatNumArgu].transform.localPosition = new Vector3(1.5f, -2f + i*1.5f, 0);
                playerBoard[mySeatNumArgu].transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
            }
        }
    }

//▼▼▼　　　　機雷配置　　　▼▼▼
    void MineMoving()
    {
        int standbyMineCountArgu = 0;
        for(int i = 0; i < myMineTile.Length; i++)
        {
            // Default for negative codes: the tile goes to z = 10 with no rotation and is not
            // counted as standby.
            Vector3 vectorArgu = new Vector3(0,0,10);
            Vector3 angleArgu = new Vector3(0,0,0);
            // Standby mines all share one spot, and the count shown next to it comes from this
            // branch.
            if(myGameStates.mineTilePosition[i] == 0)
            {
                standbyMineCountArgu++;
                vectorArgu = new Vector3(-3.5f, 4.8f, -1f);
            }
            else if(myGameStates.mineTilePosition[i] > 0)
            {
                // Positive codes are sea grids, and the tile takes that grid's position and
                // rotation.
                vectorArgu = GetSeaGridPosition(myGameStates.mineTilePosition[i]);
                angleArgu = GetSeaGridAngle(myGameStates.mineTilePosition[i]);
            }
            myMineTile[i].MineMovetoSeaCoordinate(vectorArgu, angleArgu);
        }
        mineStandbyNum.text = "x"+ standbyMineCountArgu;
    }

//▼▼▼　　　　防堤配置　　　▼▼▼
    void LeveeMoving(int mySeatNumArgu)    {
        for(int i = 0; i < myGameStates.LeveeTilePosition.Length; i++)
        {
            // Values 10, 20, 30 and 40 are starting points that are stepped up to the first free
            // value. The result is written back at 462, so later indices in this same loop see it
            // as taken.
            int seaLineArgu = myGameStates.LeveeTilePosition[i];
            if(seaLineArgu == 10 || seaLineArgu == 40)
            {
                // Example: a levee at 10 while the others hold 11..15 steps past them to 16.
                while(myGameStates.LeveeTilePosition.Contains(++seaLineArgu)){}
            }
            else if(seaLineArgu == 20)
            {
                // A value from the 20 start is free only if the value ten above it is also unused,
                // and the 30 branch checks ten below. As a result, a value and the one ten above
                // it are never both taken by a stepped levee.
                while(myGameStates.LeveeTilePosition.Contains(++seaLineArgu)
                || myGameStates.LeveeTilePosition.Contains(seaLineArgu + 10)){}
            }
            else if(seaLineArgu == 30)
            {
                // Example: two flooded levees both start at 30. The first becomes 31, and the
                // second steps to 32 because 31 is already written back, provided 21 and 22 are
                // free.
                while(myGameStates.LeveeTilePosition.Contains(++seaLineArgu)
                || myGameStates.LeveeTilePosition.Contains(seaLineArgu - 10)){}
            }
            myGameStates.LeveeTilePosition[i] = seaLineArgu;
            // The second argument is false only on the Leviath monitor.
            myLeveeTile[i].BankMove(seaLineArgu, mySeatNumArgu != 0);
        }
    }

//▼▼▼　　　　カード配置　　　▼▼▼
    void CardMoving(int mySeatNumArgu)
    {
        int deckCountArgu = 0;
        // Fixed spots for the deck, the local discard spot and the general discard pile, all at
        // scale 0.35.
        Vector3 deckVectorArgu = new Vector3(5, 0.5f, 0);
        Vector3 deckScaleArgu = new Vector3(0.35f, 0.35f,0.35f);
        Vector3 myDiscardVectorArgu = new Vector3(7.5f, 0.5f, 0);
        Vector3 myDiscardScaleArgu = new Vector3(0.35f, 0.35f, 0.35f);
        Vector3 allDicardVectorArgu = new Vector3(5, 10, 0);
        Vector3 allDicardScaleArgu = new Vector3(0.35f, 0.35f, 0.35f);
        for (int i = 0; i < myGameStates.cardPosition.Length; i++)
        {
            int valArgu = myGameStates.cardPosition[i];
            // Codes not handled in this chain, such as 51..84 for hands, are left in place here;
            // the hand pass below positions them.
            if(valArgu == -1)
            {//捨て場
                myCard[i].CardMove(allDicardVectorArgu, allDicardScaleArgu, false);
            }
            else if(valArgu == 8)
            { //主要カード
                myCard[i].CardMove(new Vector3(0,0,-2), new Vector3(0.3f, 0.3f, 0.3f), true);
            }
            else if(valArgu == 9)
            {
                myCard[i].CardMove(new Vector3(2,0,-2), new Vector3(0.3f, 0.3f, 0.3f), true);
            }
            else if(valArgu == 10)
            {
                // Code 10 is the card that drawCard sets aside on an awakening draw; it is shown
                // face up, larger, and at z = -300.
                myCard[i].CardMove(new Vector3(6,0,-300), new Vector3(0.4f, 0.4f, 0.4f), true);
            }
            else if(valArgu == 11)
            {//特殊能力カード　レヴィアスモニタからしか見れない
                // The offset is scaled by Leviath's board scale and added to its position, so the
                // card follows wherever PlayerBoardsAdapt put the board. With the board at (1,
                // -4.3, 0) and scale 0.5, this slot lands at (-0.55, -2.45, -2.5). It is face up
                // only for seat 0.
                Vector3 spVectorArgu = new Vector3(-3.1f, 3.7f, -5);
                Vector3 spScaleArgu = new Vector3(0.5f, 0.5f, 0.5f);
                spVectorArgu = Vector3.Scale(spVectorArgu, playerBoard[0].transform.localScale);
                spVectorArgu = spVectorArgu + playerBoard[0].transform.localPosition;
                spScaleArgu = Vector3.Scale(spScaleArgu, playerBoard[0].transform.localScale);
                myCard[i].CardMove(spVectorArgu, spScaleArgu, mySeatNumArgu == 0);
            }
            else if(valArgu == 12)
            {
                Vector3 spVectorArgu = new Vector3(0, 3.7f, -5);
                Vector3 spScaleArgu = new Vector3(0.5f, 0.5f, 0.5f);
                spVectorArgu = Vector3.Scale(spVectorArgu, playerBoard[0].transform.localScale);
                spVectorArgu = spVectorArgu + playerBoard[0].transform.localPosition;
                spScaleArgu = Vector3.Scale(spScaleArgu, playerBoard[0].transform.localScale);
                myCard[i].CardMove(spVectorArgu, spScaleArgu, mySeatNumArgu == 0);
            }
            else if(valArgu == 13)
            {
                Vector3 spVectorArgu = new Vector3(3.1f, 3.7f, -5);
                Vector3 spScaleArgu = new Vector3(0.5f, 0.5f, 0.5f);
                spVectorArgu = Vector3.Scale(spVectorArgu, playerBoard[0].transform.localScale);
                spVectorArgu = spVectorArgu + playerBoard[0].transform.localPosition;
                spScaleArgu = Vector3.Scale(spScaleArgu, playerBoard[0].transform.localScale);
                myCard[i].CardMove(spVectorArgu, spScaleArgu, mySeatNumArgu == 0);
            }
            else if(valArgu > (20) && (valArgu < (20 + 4 * 4)) )
            {//機雷カード
                myCard[i].CardMove(myDiscardVectorArgu, myDiscardScaleArgu, false);
            }
            else if(valArgu > 100)
            {//山札
                deckCountArgu++;
                // z = 100 - value, so a card that is drawn sooner gets a more negative z. For
                // example, 131 lands at z = -31 and 101 at z = -1.
                deckVectorArgu.z = (100 - valArgu);
                myCard[i].CardMove(deckVectorArgu, deckScaleArgu, false);
            }
        }
        deckLeftNum.text = "残"+ deckCountArgu + "枚";

        // For each human seat (index 0 is seat 1), these hold the card index in hand slots 1, 2
        // and 3, with -1 meaning empty. Only seat 1 has a slot-3 code checked (53), and slot-4
        // codes are not laid out here; drawCard moves slot 4 down before any redraw.
        int[] firstCardArrayArgu = {-1,-1,-1,-1};
        int[] secondCardArrayArgu = {-1,-1,-1,-1};
        int[] thirdCardArrayArgu = {-1,-1,-1,-1};
        for (int i = 0; i < myGameStates.cardPosition.Length; i++)
        {
            if(myGameStates.cardPosition[i] == (50 + 1))
            {
                firstCardArrayArgu[0] = i;
            }
            if(myGameStates.cardPosition[i] == (50 + 2))
            {
                secondCardArrayArgu[0] = i;
            }
            if(myGameStates.cardPosition[i] == (50 + 3))
            {
                thirdCardArrayArgu[0] = i;
            }
            if(myGameStates.cardPosition[i] == (50 + 10 + 1))
            {
                firstCardArrayArgu[1] = i;
            }
            if(myGameStates.cardPosition[i] == (50 + 10 + 2))
            {
                secondCardArrayArgu[1] = i;
            }
            if(myGameStates.cardPosition[i] == (50 + 20 + 1))
            {
                firstCardArrayArgu[2] = i;
            }
            if(myGameStates.cardPosition[i] == (50 + 20 + 2))
            {
                secondCardArrayArgu[2] = i;
            }
            if(myGameStates.cardPosition[i] == (50 + 30 + 1))
            {
                firstCardArrayArgu[3] = i;
            }
            if(myGameStates.cardPosition[i] == (50 + 30 + 2))
            {
                secondCardArrayArgu[3] = i;
            }
        }
        // Converts the five slot offsets into this seat's board space and then centres the hand.
        // One card goes in slot 2, two cards in slots 1 and 3, and three cards in slots 0, 2 and
        // 4. Cards are face up only when the local seat is the owner, i+1.
        for(int i = 0; i < (MaxPlayers - 1); i++)
        {
            Vector3[] vecArray = new Vector3[5];
            Vector3[] scaleArray = new Vector3[5];
            vecArray[0] = new Vector3(-3.1f, 0.8f, 0);
            vecArray[1] = new Vector3(-1.5f, 0.8f, 0);
            vecArray[2] = new Vector3(0, 0.8f, 0);
            vecArray[3] = new Vector3(1.6f, 0.8f, 0);
            vecArray[4] = new Vector3(3.1f, 0.8f, 0);
            for(int j = 0; j < vecArray.Length; j ++)
            {
                scaleArray[j] = new Vector3(0.5f, 0.5f, 0.5f);
                vecArray[j] = Vector3.Scale(vecArray[j], playerBoard[i+1].transform.localScale);
                vecArray[j] = vecArray[j] + playerBoard[i+1].transform.localPosition;
                scaleArray[j] = Vector3.Scale(scaleArray[j], playerBoard[i+1].transform.localScale);
            }
            int manyInt = 0;
            if(firstCardArrayArgu[i] != -1)
            {
                manyInt++;
            }
            if (secondCardArrayArgu[i] != -1)
            {
                manyInt++;
            }
            if (thirdCardArrayArgu[i] != -1)
            {
                manyInt++;
            }
            if(manyInt != 0)
            {
                if(manyInt == 1)
                {// center
                    if (firstCardArrayArgu[i] != -1)
                    {
                        myCard[firstCardArrayArgu[i]].CardMove(vecArray[2], scaleArray[2], mySeatNumArgu == i+1);
                    }
                    else if(secondCardArrayArgu[i] != -1)
                    {
                        myCard[secondCardArrayArgu[i]].CardMove(vecArray[2], scaleArray[2], mySeatNumArgu == i+1);
                    }
                    else
                    {//third
                        myCard[thirdCardArrayArgu[i]].CardMove(vecArray[2], scaleArray[2], mySeatNumArgu == i+1);
                    }
                }
                else if(manyInt == 2)
                {
                    if (firstCardArrayArgu[i] != -1)
                    {
                        myCard[firstCardArrayArgu[i]].CardMove(vecArray[1], scaleArray[1], mySeatNumArgu == i+1);
                        if(secondCardArrayArgu[i] != -1)
                        {//second
                            myCard[secondCardArrayArgu[i]].CardMove(vecArray[3], scaleArray[3], mySeatNumArgu == i+1);
                        }
                        else
                        {//third
                            myCard[thirdCardArrayArgu[i]].CardMove(vecArray[3], scaleArray[3], mySeatNumArgu == i+1);
                        }
                    }
                    else
                    {
                        myCard[secondCardArrayArgu[i]].CardMove(vecArray[1], scaleArray[1], mySeatNumArgu == i+1);
                        myCard[thirdCardArrayArgu[i]].CardMove(vecArray[3], scaleArray[3], mySeatNumArgu == i+1);
                    }
                }
                else if (manyInt == 3)
                {
                    myCard[firstCardArrayArgu[i]].CardMove(vecArray[0], scaleArray[0], mySeatNumArgu == i+1);
                    myCard[secondCardArrayArgu[i]].CardMove(vecArray[2], scaleArray[2], mySeatNumArgu == i+1);
                    myCard[thirdCardArrayArgu[i]].CardMove(vecArray[4], scaleArray[4], mySeatNumArgu == i+1);
                }
            }
        }
    }

//▼▼▼　　　　独自のコマ生成　　　▼▼▼
    void InstanceCockpit(int mySeatNumArgu)
    {
        // Reads the top of the turn stack without removing it; TurnIntervalProcess pops it when
        // the turn ends.
        int nowTurnOrderArgu = myGameStates.turnOrder.Peek();
        List<int> tempList = new List<int>(); //後程使うよ
        if(nowTurnOrderArgu == -1) //ゲーム終了時は何も作らずreturn
        {
            return;
        }
        else if(mySeatNumArgu == 0)
        { // レヴィアスのターン
            // A normal Leviath turn passes the indices of cards with codes 11 to 13 to the
            // cockpit.
            if(nowTurnOrderArgu == 0)
            {
                for(int i = 0; i < myGameStates.cardPosition.Length; i++)
                {
                    int cardValueArgu = myGameStates.cardPosition[i];
                    if(cardValueArgu == 11 || cardValueArgu == 12 || cardValueArgu == 13)
                    {
                        tempList.Add(i); //手持ちカードを記録しておく
                    }
                }
                // Each branch calls RetentGameStates before building its cockpit, and then sets
                // nowMyTurnBool.
                RetentGameStates(myGameStates);
                myTurnCockpit = Instantiate(myleviathNormalTurnCockpit); //Normal
                myTurnCockpit.GetComponent<LeviathNormalTurnCockpit>().InitController(this, tempList.ToArray());
                myTurnCockpit.transform.parent = this.transform; //UIが更新時に消えないように親子構造に
                nowMyTurnBool = true;
            }
            else if(nowTurnOrderArgu == 5)
            {
                RetentGameStates(myGameStates);
                myTurnCockpit = Instantiate(myleviathFirstTurnCockpit);
                myTurnCockpit.GetComponent<LeviathFirstTurnCockpit>().InitController(this);
                myTurnCockpit.transform.parent = this.transform;
                nowMyTurnBool = true;
            }
            else if(nowTurnOrderArgu == 6)
            {
                RetentGameStates(myGameStates);
                myTurnCockpit = Instantiate(myleviathOnMineTurnCockpit);
                myTurnCockpit.GetComponent<LeviathOnMineTurnCockpit>().InitController(this);
                myTurnCockpit.transform.parent = this.transform;
                nowMyTurnBool = true;
            }
            else if(nowTurnOrderArgu == 7)
            {
                RetentGameStates(myGameStates);
                // Stops at the card with code 10; if no card has code 10, the loop ends with the
                // index equal to cardPosition.Length.
                int cardPosArgu = 0;
                for(; cardPosArgu < myGameStates.cardPosition.Length; cardPosArgu++)
                {
                    if(myGameStates.cardPosition[cardPosArgu] == 10)
                    {
                        break;
                    }  
                }
                myTurnCockpit = Instantiate(myleviathAwakeningTurnCockpit);
                myTurnCockpit.GetComponent<LeviathAwakeningTurnCockpit>().InitController(this, cardPosArgu);
                myTurnCockpit.transform.parent = this.transform;
                nowMyTurnBool = true;
            }
        }
        else
        {//人間のターン
            // Only the seat whose number equals the turn code gets a cockpit. Its hand is the
            // cards with codes 10*i + 41 to 10*i + 44, for example 51 to 54 for seat 1.
            for (int i = 1; i < MaxPlayers; i++)
            {
                if (mySeatNumArgu == i && nowTurnOrderArgu == i)
                {
                    RetentGameStates(myGameStates);
                    for(int j = 0; j < myGameStates.cardPosition.Length; j++)
                    {
                        if( 10 * i + 40 < myGameStates.cardPosition[j] &&  myGameStates.cardPosition[j] < 10 * i + 45)
                        {
                            tempList.Add(j);
                        }
                    }
                    myTurnCockpit = Instantiate(myHumanTurnCockpit);
                    myTurnCockpit.GetComponent<HumanTurnCockpit>().InitController(this, tempList.ToArray());
                    myTurnCockpit.transform.parent = this.transform;
                    nowMyTurnBool = true;
                }
            }
        }
    }

//▼▼▼　　　　ターン終了後のゲーム処理　　　▼▼▼
    public void TurnIntervalProcess()
    {
        // Removes the turn that just ended, so the next Peek gives the following turn or a code
        // pushed below.
        myGameStates.turnOrder.Pop();
        // The checks run in this order and stop at the first true one. A check that fires pushes
        // -1 and shows the end canvas on all clients, and in that case no cards are drawn this
        // turn.
        if(!CheckLeviathCaptured() && !Check4Flooded() && !CheckNoneShip() )
        {
            bool onMineArgu = false;
            //機雷をスキャンして、一致したらレヴィアス確認ターン
            foreach(int i in myGameStates.mineTilePosition)
            {
                if(myGameStates.leviathPosition == i)
                {
                    onMineArgu = true;
                    break;
                }
            }
            if (onMineArgu)
            {
                myGameStates.turnOrder.Push(6); //確認ターン
                myGameStates.LogText +="\n"+ myGameStates.leviathPosition +"にレヴィアスを確認";
                LeviathActLog.text = myGameStates.LogText;
            }
            else
            {
                //ドローカードが存在していたら引かせる
                int[] handArr = new int[4]; //各プレイヤーの手札のカウント
                // handArr[j] counts the cards of seat j+1, whose codes are 10*j + 51 to 10*j + 54.
                for (int i = 0; i < myGameStates.cardPosition.Length; i++)
                {
                    for (int j = 0; j < handArr.Length; j++)
                    {
                        if ((j*10 + 50) < myGameStates.cardPosition[i] && myGameStates.cardPosition[i] < (j*10 + 55))
                        {
                            handArr[j]++;
                        }
                    }
                }
                // When seat 1 alone holds two cards and all other seats are empty, seat 1 draws.
                // Otherwise each seat holding exactly one card draws, in seat order; with counts
                // 2, 1, 0, 1, seats 2 and 4 draw.
                if(handArr[0] == 2 && handArr[1] == 0 && handArr[2] == 0 && handArr[3] == 0)
                {
                    drawCard(1);
                }
                else
                {
                    for(int i = 0; i < handArr.Length; i++)
                    {
                        if(handArr[i] == 1)
                        {
                            drawCard(i+1);
                        }
                    }
                }
            }
        }
        // Deck exhaustion is checked after drawing, so a draw that takes the last deck code ends
        // the game with cause 4.
        CheckLibraryOut();
        SendAllGameStates();
        base.photonView.RPC("RpcRetentGameStates", RpcTarget.All);
    }
    void drawCard(int drawManSeatPosArgu)
    {
        // Finds the largest code in cardPosition; because the comparison is strict, the first
        // index wins on ties. While any deck code above 100 remains, the largest code is the top
        // of the deck.
        int sysVal_drawCardPos = -1;
        int sysVal_drawCardVal = -1;
        for (int i = 0; i < myGameStates.cardPosition.Length; i++)
        {
            if(myGameStates.cardPosition[i] > sysVal_drawCardVal)
            {
                sysVal_drawCardPos = i;
                sysVal_drawCardVal = myGameStates.cardPosition[i];
            }
        }
        // An awakening card is moved to code 10, and 7 is pushed on top, so Leviath's awakening
        // turn comes before the next normal turn.
        if(GetCardAlias(sysVal_drawCardPos) == "怪獣覚醒"){
            myGameStates.LogText += "\n     ! 怪獣覚醒 !";
            myGameStates.cardPosition[sysVal_drawCardPos] = 10;
            myGameStates.turnOrder.Push(7);
        }
        else{
            // Any other drawn card enters the drawer's slot 4, for example 54 for seat 1.
            myGameStates.cardPosition[sysVal_drawCardPos] = drawManSeatPosArgu * 10 + 44;
        }
        
        // These two passes shift cards down into empty lower slots. Example for seat 1 holding
        // only 52: the new card takes 54. The first pass moves 52 to 51 and 54 to 53, and the
        // second pass moves 53 to 52, leaving 51 and 52.
        for(int i = 1; i < 4; i++)
        {
            if(!myGameStates.cardPosition.Contains(drawManSeatPosArgu * 10 + 40 + i))
            {
                int tempPos = System.Array.IndexOf(myGameStates.cardPosition, drawManSeatPosArgu * 10 + 41 + i);
                if(tempPos != -1)
                {
                    myGameStates.cardPosition[tempPos] = drawManSeatPosArgu * 10 + 40 + i;            
                }
            }
        }
        for(int i = 2; i < 4; i++)
        {
            if(!myGameStates.cardPosition.Contains(drawManSeatPosArgu * 10 + 40 + i))
            {
                int tempPos = System.Array.IndexOf(myGameStates.cardPosition, drawManSeatPosArgu * 10 + 41 + i);
                if(tempPos != -1)
                {
                    myGameStates.cardPosition[tempPos] = drawManSeatPosArgu * 10 + 40 + i;            
                }
            }
        }

        //進化カード
        sysVal_drawCardVal -= 1;
        // After the decrement, this is the code directly below the drawn one. Drawing 131, 124 or
        // 115 turns the card at 130, 123 or 114 into Leviath's special card 11, 12 or 13 and adds
        // a log line.
        if( sysVal_drawCardVal == 130)
        { // Ⅰ
            for(int i = 0; i < myGameStates.cardPosition.Length; i++)
            {
                if(myGameStates.cardPosition[i] == sysVal_drawCardVal)
                {
                    myGameStates.cardPosition[i] = 11;
                    myGameStates.LogText += "\nレヴィアスは進化した\n       (2日目)";
                }
            }
        }
        //Ⅱ
        else if(sysVal_drawCardVal == 123)
        { // Ⅱ
            for(int i = 0; i < myGameStates.cardPosition.Length; i++)
            {
                if(myGameStates.cardPosition[i] == sysVal_drawCardVal)
                {
                    myGameStates.cardPosition[i] = 12;
                    myGameStates.LogText += "\nレヴィアスは進化した\n       (3日目)";
                }
            }
        }
        // Ⅲ
        else if(sysVal_drawCardVal == 114)
        {
            for(int i = 0; i < myGameStates.cardPosition.Length; i++)
            {
                if(myGameStates.cardPosition[i] == sysVal_drawCardVal)
                {
                    myGameStates.cardPosition[i] = 13;
                    myGameStates.LogText += "\nレヴィアスは進化した\n       (4日目)";
                }
            }
        }
    }

//▼▼▼　　　　ゲーム終了検査　　▼▼▼
    bool CheckLeviathCaptured()
    { //作って消してみる
        // Leviath is captured when every adjacent sea grid holds a mine. List.Remove drops one
        // matching grid for each mine found.
        List<int> makeGridListArgu = new List<int>(GetAdjacentSeaGrids(myGameStates.leviathPosition));
        foreach(int i in myGameStates.mineTilePosition)
        {
            if(makeGridListArgu.Contains(i))
            {
                makeGridListArgu.Remove(i);
            }
        }
        if(makeGridListArgu.Count == 0)
        {//LSCP
            myGameStates.turnOrder.Push(-1);
            base.photonView.RPC("RpcActiveGameEndCanvas", RpcTarget.All, 1);
            return true;
        }
        return false;
    }
    bool Check4Flooded()
    {
        int tempCountArgu = 0;
        foreach(bool i in myGameStates.landFlooded)
        {
            if(i)
            {
                tempCountArgu++;
            }
        }
        // Four or more flooded lands end the game with cause 2.
        if(tempCountArgu >= 4)
        {//base destroied
            myGameStates.turnOrder.Push(-1);
            base.photonView.RPC("RpcActiveGameEndCanvas", RpcTarget.All, 2);
            return true;
        }
        return false;
    }
    bool CheckNoneShip()
    {
        bool tempBoolArgu = false;
        foreach(int i in myGameStates.shipPosition)
        {
            // Only positions 1..32 count as a ship still at sea; if no ship is in that range, the
            // game ends with cause 3.
            if(0 < i && i < 33)
            {
                tempBoolArgu = true;
            }
        }
        if(!tempBoolArgu)
        {//none ship
            myGameStates.turnOrder.Push(-1);
            base.photonView.RPC("RpcActiveGameEndCanvas", RpcTarget.All, 3);
            return true;
        }
        return false;
    }
    void CheckLibraryOut()
    {
        bool tempBoolArgu = false;
        foreach(int i in myGameStates.cardPosition)
        {
            // If no code above 100 remains, the deck is empty and the game ends with cause 4.
            if(i > 100)
            {
                tempBoolArgu = true;
                break;
            }
        }
        if(!tempBoolArgu)
        {//deck out
            myGameStates.turnOrder.Push(-1);
            base.photonView.RPC("RpcActiveGameEndCanvas", RpcTarget.All, 4);
        }

    }

//▼▼▼　　　　エンドフレーム起動　　▼▼▼
    [PunRPC]
    void RpcActiveGameEndCanvas(int causeArgu)
    {
        // Looks up the child objects named EndCause and WinSide. Cause 1 is the only human win,
        // and causes 2 to 4 set Leviath's win text together with their own reason.
        myGameEndCanvas.SetActive(true);
        Transform causeArguCanvasElement = myGameEndCanvas.transform.Find("EndCause");
        Transform sideArguCanvasElement = myGameEndCanvas.transform.Find("WinSide");
        if (causeArgu == 1)
        {
            sideArguCanvasElement.GetComponent<Text>().text = "人類 勝利";
            causeArguCanvasElement.GetComponent<Text>().text = "捕獲完了";
        }
        else
        {
            sideArguCanvasElement.GetComponent<Text>().text = "レヴィアス 勝利";
            if (causeArgu == 2)
            {
                causeArguCanvasElement.GetComponent<Text>().text = "基地沈没";
            }
            else if (causeArgu == 3)
            {
                causeArguCanvasElement.GetComponent<Text>().text = "全滅";
            }
            else if (causeArgu == 4)
            {
                causeArguCanvasElement.GetComponent<Text>().text = "進化完了";
            }
        }
    }

//▼▼▼　　　　伝送関数を返信　　　▼▼▼
    public void SendAllGameStates()
    {
        int[] tempArgu = myGameStates.turnOrder.ToArray(); //Stackの中身をリストに変換
        System.Array.Reverse(tempArgu); //Stackによって出るのが逆だから転地する
        // Example of the stack round trip: with 5 on top of 1 and 0, ToArray gives {5, 1, 0} and
        // the reversed array sent is {0, 1, 5}. The receiver's new Stack<int> pushes in that
        // order, so 5 is on top again.
        base.photonView.RPC("RpcSendAllGameStates", RpcTarget.All, 
            myGameStates.memberName ,myGameStates.memberID ,tempArgu,myGameStates.leviathPosition,
            myGameStates.leviathEnergy, myGameStates.shipPosition, myGameStates.mineTilePosition, 
            myGameStates.landFlooded, myGameStates.LeveeTilePosition,
            myGameStates.cardPosition, myGameStates.LogText
        );
    }
    [PunRPC]
    void RpcSendAllGameStates(string[] memberNameArgu, 
                            int[] memberIDArgu, 
                            int[] turnOrderArgu, 
                            int leviathPositionArgu, 
                            int leviathEnergyArgu, 
                            int[] shipPositionArgu, 
                            int[] mineTilePositionArgu, 
                            bool[] landFloodedArgu, 
                            int[] LeveeTilePositionArgu, 
                            int[] cardPositionArgu,
                            string LogTextArgu
    )
    {
        // Cloning gives myGameStates its own arrays, separate from the RPC parameter arrays.
        myGameStates.memberName = memberNameArgu.Clone() as string[];
        myGameStates.memberID = memberIDArgu.Clone() as int[];
        myGameStates.turnOrder = new Stack<int>(turnOrderArgu); //turnOrderArguは、stackの中身を逆にしてある申し送り、stack()で変換する
        myGameStates.leviathPosition = leviathPositionArgu;
        myGameStates.leviathEnergy = leviathEnergyArgu;
        myGameStates.shipPosition = shipPositionArgu.Clone() as int[];
        myGameStates.mineTilePosition = mineTilePositionArgu.Clone() as int[];
        myGameStates.landFlooded = landFloodedArgu.Clone() as bool[];
        myGameStates.LeveeTilePosition = LeveeTilePositionArgu.Clone() as int[];

        myGameStates.cardPosition = cardPositionArgu.Clone() as int[];
        myGameStates.LogText = LogTextArgu;
        // Every client redraws from the new state, and this may open its turn cockpit.
        UpdateGameUI();
    }

    [PunRPC]
    void RpcRetentGameStates()
    {
        // Sets myScrollRect's velocity to (0, 1000) before the state is retained.
        myScrollRect.velocity = new Vector2(0, 1000);
        RetentGameStates(myGameStates);
    }

//▼▼▼　　　　クレリック　　　　▼▼▼
    public void ClairvoyanceHumanCards()
    {
        // Codes 51..84 cover every human hand slot. All human hand cards are turned face up where
        // they lie, on this client only.
        for(int i = 0; i < myGameStates.cardPosition.Length; i++)
        {
            if( 50 < myGameStates.cardPosition[i] && myGameStates.cardPosition[i] < 85)
            {
                myCard[i].CardMove(myCard[i].transform.localPosition, myCard[i].transform.localScale, true);
            }
        }
    }

}
