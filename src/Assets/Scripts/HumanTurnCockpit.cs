/*
 * Runs a human player's turn: the player can move ships a limited number of steps and pick one
 * hand card to discard or use. Update reads mouse clicks and uses focusShipID to decide what a
 * click does: select a hand card, focus a ship, or move the focused ship to an adjacent free sea
 * grid. Each change is written into myGameStateManager.myGameStates and broadcast with
 * SendAllGameStates. Using a card hands input to a card-specific cockpit prefab, created as a
 * child, which calls back into PushConfirmButton or ScrambleDparted. The first InitController
 * overload must run before the first Update, because it sets the manager, hand list and camera.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HumanTurnCockpit : MonoBehaviour
{
    /// <summary>
    /// Public because the card cockpits reach the game state through this object's manager.
    /// </summary>
    public GameStateManager myGameStateManager;
    //全員に配られた52番までの現在手に持っている可能性のあるカードリスト
    int[] myHandCardList;

    [SerializeField] public Text toDoExplain;
    [SerializeField] Button discardButton;
    [SerializeField] Button useCardButton;
    [SerializeField] public Button confirmButton;

    /// <summary>
    /// myCamera and myCollider2D are public so the card cockpits reuse this camera and store their
    /// own click hits in the shared collider field.
    /// </summary>
    public Camera myCamera;
    public Collider2D myCollider2D;

    /// <summary>
    /// Ship moves left this turn: starts at 2, gains 2 on discard and 3 after Scramble, and drops
    /// by one per move.
    /// </summary>
    int leftShipMoveNum;
    /// <summary>
    /// True until a card is discarded or used; once false, clicks on hand cards are ignored for the
    /// rest of the turn unless reset.
    /// </summary>
    bool canSelectCard;
    /// <summary>
    /// -1 means idle, 0 to 3 is the index of the ship waiting for a destination, and -10 makes
    /// Update ignore every click while a card choice or card cockpit is active.
    /// </summary>
    int focusShipID;
    /// <summary>
    /// Index into cardPosition of the chosen hand card, -1 until one is picked.
    /// </summary>
    int selectCardID;
    /// <summary>
    /// Card cockpit created by PushUseCardButton; InitController destroys it on reset.
    /// </summary>
    GameObject myCardCockpit;
    [SerializeField] GameObject mySONARCockpit;
    [SerializeField] GameObject myKANNAICockpit;
    [SerializeField] GameObject myYATAGARASUCockpit;
    [SerializeField] GameObject myDepartureCockpit;
    [SerializeField] GameObject myScrambleCockpit;
    [SerializeField] GameObject myLeveeCockpit;
    [SerializeField] GameObject myRestrationCokpit;

    /// <summary>
    /// 各種初期化
    /// </summary>
    /// <param name="GameStateManagerArgu">自クラス呼び出しのためGameStates更新に使用</param>
    /// <param name="myHandCardListArgu">手札に出来る可能性のある1～52までのカード番号リスト</param>
    public void InitController(GameStateManager GameStateManagerArgu, int[] myHandCardListArgu)
    {
        myGameStateManager = GameStateManagerArgu;
        myHandCardList = myHandCardListArgu;
        //AIと違い１つの処理を複数フレームにかけて行うので変数を増やして処理済みかを判断
        myCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        // Calls the parameterless overload only after the references above are set, since it
        // writes to the UI text.
        InitController();
    }

    /// <summary>
    /// ターン内容に関わる変数初期化のみ
    /// </summary>
    public void InitController()
    {
        leftShipMoveNum = 2;
        canSelectCard = true;
        //-1は手札を選んでいる状態
        focusShipID = -1;
        selectCardID = -1;
        toDoExplain.text = "船を選択して移動(残" + leftShipMoveNum + "回)するか手札を1枚選んでください";
        discardButton.gameObject.SetActive(false);
        useCardButton.gameObject.SetActive(false);
        confirmButton.gameObject.SetActive(false);
        // Destroying a live card cockpit lets a reset during card use return to the plain
        // selection state.
        if (myCardCockpit != null)
        {
            Destroy(myCardCockpit);
        }
    }

    /// <summary>
    /// The local turn state is cleared first; then myGameStates is replaced by a new GameStates
    /// built from the manager's retained snapshot, and every client receives the restored state.
    /// </summary>
    public void PushResetButton()
    {
        InitController();
        myGameStateManager.myGameStates = new GameStates(myGameStateManager.CallRetentedGameStates());
        myGameStateManager.SendAllGameStates();
    }

    /// <summary>
    /// Ends the turn by clearing nowMyTurnBool, letting the manager run TurnIntervalProcess, then
    /// destroying this object; card cockpits parented under it go with it. SONARCockpit,
    /// YATAGARASUCockpit and UseNetworkedSONAR also end the turn through here.
    /// </summary>
    public void PushConfirmButton()
    {
        myGameStateManager.nowMyTurnBool = false;
        myGameStateManager.TurnIntervalProcess();
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Discarding trades the selected card for two more ship moves, e.g. 1 move left becomes 3,
    /// closes card selection and shows the confirm button.
    /// </summary>
    public void PushDisccardButton()
    {
        leftShipMoveNum += 2;
        focusShipID = -1;
        canSelectCard = false;
        discardButton.gameObject.SetActive(false);
        useCardButton.gameObject.SetActive(false);
        confirmButton.gameObject.SetActive(true);
        toDoExplain.text = "船を選択して移動(残" + leftShipMoveNum + "回)するか行動を確定してください";
        // -1 in cardPosition marks a card as gone from the hand; used cards get the same value.
        myGameStateManager.myGameStates.cardPosition[selectCardID] = -1;
        myGameStateManager.myGameStates.LogText += "\n" + myGameStateManager.GetCardAlias(selectCardID) + "を捨てた";
        myGameStateManager.SendAllGameStates();
    }

    //押した直後は選択肢が閉じるので、次のフレームで使用できない状態に
    public void PushUseCardButton()
    {
        //フラグ、検索スキップのため起こらない値
        focusShipID = -10;
        // Card selection closes before any cockpit opens, so only a reset through InitController
        // lets the player choose a card again this turn.
        canSelectCard = false;
        discardButton.gameObject.SetActive(false);
        useCardButton.gameObject.SetActive(false);
        toDoExplain.text = "";

        //networkSONARはコクピットを使わない
        string nowCardAlias = myGameStateManager.GetCardAlias(selectCardID);
        // Aliases are matched as exact text; an alias missing from this chain opens nothing and
        // leaves focusShipID at -10, so the board stays locked until reset.
        if (nowCardAlias == "ソナー")
        {
            myCardCockpit = Instantiate(mySONARCockpit);
            myCardCockpit.GetComponent<SONARCockpit>().InitController(this, selectCardID);
            // Parenting the cockpit here ties its lifetime to this turn cockpit, so the Destroy in
            // PushConfirmButton removes it too.
            myCardCockpit.transform.parent = this.transform;
        }
        else if (nowCardAlias == "ネットワーク･ソナー")
        {
            // Network Sonar resolves at once and ends the turn inside UseNetworkedSONAR, so it
            // cannot be undone with reset.
            UseNetworkedSONAR();
        }
        else if (nowCardAlias == "超音波機雷")
        {
            myCardCockpit = Instantiate(myKANNAICockpit);
            myCardCockpit.GetComponent<KANNAICockpit>().InitController(this, selectCardID);
            myCardCockpit.transform.parent = this.transform;
        }
        else if (nowCardAlias == "艦載ヘリ｢ヤタガラス｣")
        {
            myCardCockpit = Instantiate(myYATAGARASUCockpit);
            myCardCockpit.GetComponent<YATAGARASUCockpit>().InitController(this, selectCardID);
            myCardCockpit.transform.parent = this.transform;
        }
        else if (nowCardAlias == "出航")
        {
            myCardCockpit = Instantiate(myDepartureCockpit);
            myCardCockpit.GetComponent<DepartureCockpit>().InitController(this, selectCardID);
            myCardCockpit.transform.parent = this.transform;
        }
        else if (nowCardAlias == "スクランブル")
        {
            myCardCockpit = Instantiate(myScrambleCockpit);
            myCardCockpit.GetComponent<ScrambleCockpit>().InitController(this, selectCardID);
            myCardCockpit.transform.parent = this.transform;
        }
        else if (nowCardAlias == "堤防建設")
        {
            myCardCockpit = Instantiate(myLeveeCockpit);
            myCardCockpit.GetComponent<LeveeCockpit>().InitController(this, selectCardID);
            myCardCockpit.transform.parent = this.transform;
        }
        else if (nowCardAlias == "復旧ドローン")
        {
            myCardCockpit = Instantiate(myRestrationCokpit);
            myCardCockpit.GetComponent<RestrationCockpit>().InitController(this, selectCardID);
            myCardCockpit.transform.parent = this.transform;
        }
    }

    /// <summary>
    /// Checks the sea area of each ship's position in ship order; the first area holding
    /// leviathPosition is logged as a hit and checking stops. Otherwise every distinct non-empty
    /// area is logged as a miss, e.g. ships in areas [1,2], [1,2] and [5] log "[1,2],[5]".
    /// </summary>
    private void UseNetworkedSONAR()
    {
        myGameStateManager.myGameStates.LogText += "\nネットワーク･ソナーを使った";
        bool ariaIncludeLeviath = false;
        List<string> message = new List<string>();
        foreach (int i in myGameStateManager.myGameStates.shipPosition)
        {
            List<int> list = new List<int>(myGameStateManager.GetSeaAriaList(i));
            string messageOfList = "[" + string.Join(",", list) + "]";
            // Areas are compared by their bracketed text, so two ships in one area list it once
            // and ships with an empty area add nothing.
            if (!message.Contains(messageOfList) && messageOfList != "[]")
            {
                message.Add(messageOfList);
            }
            if (list.Contains(myGameStateManager.myGameStates.leviathPosition))
            {
                myGameStateManager.myGameStates.LogText += "\n海域[" + string.Join(",", list) + "]にてソナーに反応在り";
                ariaIncludeLeviath = true;
                // After a hit, the areas of later ships are neither checked nor logged.
                break;
            }
        }
        if (!ariaIncludeLeviath)
        {
            myGameStateManager.myGameStates.LogText += "\n海域" + string.Join(",", message) + "にてソナーに反応無し";
        }
        // The card leaves the hand before the turn ends and this object is destroyed.
        myGameStateManager.myGameStates.cardPosition[selectCardID] = -1;
        PushConfirmButton();
    }
    /// <summary>
    /// Called by ScrambleCockpit after a ship departs: adds three moves, returns focus to idle so
    /// ship clicks work again, and shows confirm; canSelectCard stays false.
    /// </summary>
    public void ScrambleDparted()
    {
        leftShipMoveNum += 3;
        focusShipID = -1;
        toDoExplain.text = "船を選択して移動(残" + leftShipMoveNum + "回)するか行動を確定してください";
        confirmButton.gameObject.SetActive(true);
    }


    //以下行動を選択するためのメソッド
    //マウス座標をオブジェクト選択範囲に
    private void Update()
    {
        // -10 blocks every board click while a card choice or card cockpit is pending.
        if (focusShipID == -10)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            // The click is turned into a world point, and the collider found there is kept in the
            // shared field.
            myCollider2D = Physics2D.OverlapPoint(myCamera.ScreenToWorldPoint(Input.mousePosition));
            if (myCollider2D != null)
            {
                if (focusShipID == -1)
                {
                    string selectGridName = myCollider2D.name;

                    if (canSelectCard)
                    {
                        //クリック座標にあったCardObjの名前が目標の名前が一致していたらselectCardIDに代入
                        foreach (int i in myHandCardList)
                        {
                            // Hand cards are found by comparing the clicked object's name with
                            // GetCardName for each card number in the hand list.
                            if (selectGridName == myGameStateManager.GetCardName(i))
                            {
                                selectCardID = i;
                                focusShipID = -10;
                                // Writes 10 into the picked card's cardPosition entry, the value
                                // LeviathAwakeningTurnCockpit also writes for a drawn card, and
                                // broadcasts it.
                                myGameStateManager.myGameStates.cardPosition[selectCardID] = 10;
                                myGameStateManager.SendAllGameStates();
                                discardButton.gameObject.SetActive(true);
                                useCardButton.gameObject.SetActive(true);
                                toDoExplain.text = "選択した手札を使うか捨ててください";
                                if (myGameStateManager.GetCardAlias(selectCardID) == "ネットワーク･ソナー")
                                {
                                    toDoExplain.text += "\nネットワーク･ソナーは使うとやり直せません";
                                }
                                break;
                            }
                        }
                    }
                    // Ships can be focused only while moves remain; a ship is found when the
                    // clicked grid name equals "SeaGrid" plus that ship's position, and the return
                    // keeps that ship focused for the next click.
                    if (leftShipMoveNum > 0)
                    {
                        //船かどうか判定
                        int[] shipPosition = myGameStateManager.myGameStates.shipPosition;
                        for (int i = 0; i < shipPosition.Length; i++)
                        {
                            if (selectGridName == "SeaGrid" + shipPosition[i])
                            {
                                focusShipID = i;
                                toDoExplain.text = shipPosition[focusShipID] + "にいる船の移動先を指定してください\n(残" + leftShipMoveNum + "回)";
                                return;
                            }
                        }
                    }
                }
                else if (0 <= focusShipID && focusShipID <= 3)
                {
                    // A focused ship may move only to a grid adjacent to its current one that no
                    // ship occupies; other clicks do nothing and keep the focus.
                    int[] shipPosition = myGameStateManager.myGameStates.shipPosition;
                    int[] adjacentSeaGrids = myGameStateManager.GetAdjacentSeaGrids(shipPosition[focusShipID]).ToArray();
                    foreach (int i in adjacentSeaGrids)
                    {
                        if (myCollider2D.name == "SeaGrid" + i)
                        {
                            bool canMove = true;
                            foreach (int j in shipPosition)
                            {
                                if (i == j)
                                {
                                    canMove = false;
                                }
                            }
                            if (canMove)
                            {
                                // shipPosition is the array inside myGameStates, so this write
                                // changes the game state directly before it is sent.
                                shipPosition[focusShipID] = i;
                                myGameStateManager.SendAllGameStates();
                                focusShipID = -1;
                                leftShipMoveNum--;
                                // The prompt depends on both moves left and whether a card can
                                // still be chosen.
                                if (leftShipMoveNum > 0)
                                {
                                    if (canSelectCard)
                                    {
                                        toDoExplain.text = "船を選択して移動(残" + leftShipMoveNum + "回)するか手札を1枚選んでください";
                                    }
                                    else
                                    {
                                        toDoExplain.text = "船を選択して移動(残" + leftShipMoveNum + "回)するか行動を確定してください";
                                    }
                                }
                                else
                                {
                                    if (canSelectCard)
                                    {
                                        toDoExplain.text = "手札を1枚選んでください";
                                    }
                                    else
                                    {
                                        toDoExplain.text = "行動を確定してください";
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
