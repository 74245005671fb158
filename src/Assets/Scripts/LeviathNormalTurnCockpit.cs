/*
 * Drives one normal Leviath turn as a click-driven state machine. InitController reads energy,
 * hand cards and board state from the GameStateManager, and Update then routes each left click on
 * a 2D collider to the handler for the current controllPhase. The action buttons (hideout,
 * predate, move, tsunami) and the evolution cards change the phase and the visible UI. The
 * handlers edit the shared myGameStates directly and call SendAllGameStates to broadcast it.
 * PushResetButton rolls back to the retained game state, while PushConfirmButton applies pending
 * costs, retires cards marked 10, passes the turn to TurnIntervalProcess and destroys this
 * cockpit; some cards spawn a child cockpit parented under this one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LeviathNormalTurnCockpit : MonoBehaviour
{
    // 操作シーケンスを進行させるGameStateManager
    private GameStateManager myGameStateManager;

    // 保持カードのリスト
    private int[] myHandCardList;

    // 説明テキスト
    [SerializeField]
    public UnityEngine.UI.Text toDoExplain;

    // リセットボタン
    [SerializeField]
    public UnityEngine.UI.Button resetButton;

    // 確定ボタン
    [SerializeField]
    public UnityEngine.UI.Button confirmButton;

    // 行動を選択するボタンたち
    [SerializeField]
    private GameObject myActButtons;

    // レヴィアスのゲームオブジェクトの動きを制御する
    private Camera myCamera;
    /// <summary>
    /// Holds the collider under the latest left click; handlers compare its GameObject name with
    /// "SeaGrid"/"LandGrid" plus an index, or with card names.
    /// </summary>
    private Collider2D myCollider2D;

    // フェーズ管理 -1が操作不可、0が行動選択、1が捕食行動、2が移動行動、3がツナミ行動
    //、4がボルカルス共鳴、5がシガラナミ
    private int controllPhase;

    // 捕食できる船タイルのリスト
    private List<int> canEatShipTilePos;

    // 移動フェーズであと移動できる回数
    private int leftMoveNumInMovePhase;

    // ツナミ攻撃できる陸マスのリスト
    private List<int> canTSUNAMIAttackLand;

    // 進化能力カードを使うボタン(コンファームボタンの場所で)
    [SerializeField]
    private UnityEngine.UI.Button useCardButton;

    // 選択したカードの保存先
    private int selectedCardID;

    // Cockpit群
    [SerializeField]
    private GameObject AncientMemoryCockpit;
    [SerializeField]
    private GameObject VolcanusResonanceCockpit;

    /// <summary>
    /// Update dereferences myCamera and the handlers read the lists built here, so this overload
    /// has to run before clicks are handled. The predation and tsunami target lists are computed
    /// only here, from the Leviath position at that moment.
    /// </summary>
    public void InitController(GameStateManager GameStateManagerArgu, int[] myHandCardListArgu)
    {
        // GameStateManagerの取得
        this.myGameStateManager = GameStateManagerArgu;

        // 保持カードリストの取得
        this.myHandCardList = myHandCardListArgu;

        // エネルギーが所定以下の時、行動のボタンを消す
        if(myGameStateManager.myGameStates.leviathEnergy < 3)
        {
            // Buttons are found by child name under myActButtons. The thresholds 3 and 2 equal the
            // energy charged later for tsunami (PushTsunmiButton) and movement
            // (PushConfirmButton); for example, energy 2 keeps Move enabled but disables Tsunami.
            myActButtons.transform.Find("TsunamiButton").GetComponent<Button>().interactable = false;
        }
        if(myGameStateManager.myGameStates.leviathEnergy < 2)
        {
            myActButtons.transform.Find("MoveButton").GetComponent<Button>().interactable = false;
        }
        
        // カメラの取得
        this.myCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();

        // 捕食できる船タイルリストのアサイン
        this.canEatShipTilePos = GetCanEatShipTilePos();

        // 攻撃可能な陸マスのリストの取得
        this.canTSUNAMIAttackLand = myGameStateManager.GetCanTSUNAMIAttackLand(myGameStateManager.myGameStates.leviathPosition, myGameStateManager.myGameStates.landFlooded);

        // initCockpit
        this.InitController();
    }

    // 独立して初期化可能なものたち
    public void InitController()
    {
        // Resets only the per-action state and UI. The target lists and the button interactability
        // set by the overload above stay as they are, so PushResetButton can call this without
        // reading the board again.
        this.controllPhase = 0;
        // Movement allows at most three one-grid steps, which BasicMoveFunction counts down.
        this.leftMoveNumInMovePhase = 3;
        if(myHandCardList.Length != 0)
        {
            this.toDoExplain.text = "行動を選択するか進化能力カードを選択してください";
        }
        else
        {
            this.toDoExplain.text = "行動を選択してください";
        }
        // In phase 0 only the prompt and the action buttons are visible; the other buttons appear
        // as an action progresses.
        this.resetButton.gameObject.SetActive(false);
        this.confirmButton.gameObject.SetActive(false);
        this.useCardButton.gameObject.SetActive(false);
        this.toDoExplain.gameObject.SetActive(true);
        this.myActButtons.SetActive(true);
    }

    private List<int> GetCanEatShipTilePos()
    {
        // The candidate tiles are the adjacent sea grids plus the Leviath's own grid. Each ship
        // standing on one of them adds its tile, so two ships on one tile add that tile twice.
        List<int> tmpList = new List<int>(myGameStateManager.GetAdjacentSeaGrids(myGameStateManager.myGameStates.leviathPosition));
        tmpList.Add(myGameStateManager.myGameStates.leviathPosition);
        var eatShips = new List<int>();
        foreach (int tmpGrid in myGameStateManager.myGameStates.shipPosition)
        {
            if (tmpList.Contains(tmpGrid))
            {
                eatShips.Add(tmpGrid);
            }
        }
        return eatShips;
    }

    // 共通のリセット処理
    public void PushResetButton()
    {
        InitController();
        // The state is restored before SendAllGameStates broadcasts it, so every receiver gets the
        // rolled-back board. InitController runs first only to reset this cockpit's phase and UI.
        this.myGameStateManager.myGameStates = new GameStates(myGameStateManager.CallRetentedGameStates());
        this.myGameStateManager.SendAllGameStates();
    }

    // 共通の確定処理
    public void PushConfirmButton()
    {
        // Movement's log line and its cost of 2 energy are applied here, once per move action, for
        // any number of steps from 0 to 3.
        if(this.controllPhase == 2)
        {
            myGameStateManager.myGameStates.LogText += "\nレヴィアスは最大3マス移動した";
            myGameStateManager.myGameStates.leviathEnergy -= 2;
        }

        // 使用中の進化能力カードを使用済みにする
        for(int i = 0; i < this.myGameStateManager.myGameStates.cardPosition.Length; i++)
        {
            // 進化能力カードの使用済み変数は非効率なのでこの作りにしている
            if(this.myGameStateManager.myGameStates.cardPosition[i] == 10)
            {
                // cardPosition is indexed by card ID, and the value 10 is written when a card is
                // picked this turn; confirming turns every such entry into -1.
                this.myGameStateManager.myGameStates.cardPosition[i] = -1;
            }
        }
        // The turn flag is cleared and the state finalized before TurnIntervalProcess runs.
        // Destroy then removes this cockpit together with any child cockpit parented under it.
        myGameStateManager.nowMyTurnBool = false;
        myGameStateManager.TurnIntervalProcess();

        // destroy
        Destroy(this.gameObject);
    }

    public void PushUseCardButton()
    {
        // Dispatches on the alias string from GetCardAlias, so the aliases compared here must
        // match it exactly. An alias that matches no branch only hides the use button.
        this.useCardButton.gameObject.SetActive(false);
        string cardAlias = myGameStateManager.GetCardAlias(this.selectedCardID);
        if(cardAlias == "古代の記憶")
        {
            this.AncientMemoryFunction();
        }
        else if(cardAlias == "ボルカルス共鳴")
        {
            this.VolcanusResonanceFunction();
        }
        else if(cardAlias == "強襲形態")
        {
            this.AssaultFormFunction();
        }
        else if(cardAlias == "水蒸気爆発")
        {
            this.SteamExplosionFunction();
        }
        else if(cardAlias == "発光する七つの心臓")
        {
            this.SevenSunsFunction();
        }
        else if(cardAlias == "押し寄せる稚魚")
        {
            this.FlyRushFunction();
        }
        else if(cardAlias == "超臨界水流シガラナミ")
        {
            this.SHIGARANAMIFunction();
        }
    }

    public void PushHideoutButton()
    {
        // Hiding gains 2 energy, clamped to the maximum of 7 used throughout this class; for
        // example, 6 becomes 8 and is cut to 7.
        myGameStateManager.myGameStates.leviathEnergy += 2;
        if(myGameStateManager.myGameStates.leviathEnergy > 7)
        {
            myGameStateManager.myGameStates.leviathEnergy = 7;
        }
        myGameStateManager.myGameStates.LogText += "\nレヴィアスは沈黙している";
        myGameStateManager.SendAllGameStates();
        // Phase -1 makes Update ignore clicks, so only confirm or reset remain.
        this.controllPhase = -1;
        this.toDoExplain.text = "行動を確定してください";
        this.myActButtons.SetActive(false);
        this.resetButton.gameObject.SetActive(true);
        this.confirmButton.gameObject.SetActive(true);
    }

    public void PushPredateButton()
    {
        this.myActButtons.SetActive(false);
        this.resetButton.gameObject.SetActive(true);

        // Uses the list computed at initialization. With no target the phase goes to -1 and only
        // reset is shown, so the player has to reset to choose another action.
        if(canEatShipTilePos.Count > 0)
        {
            toDoExplain.text = "捕食する船を選択してください";
            this.controllPhase = 1;
        }
        else
        {
            toDoExplain.text = "捕食できる船がありません\nやり直してください";
            this.controllPhase = -1;
        }
    }

    public void PushMoveButton()
    {
        this.myActButtons.SetActive(false);
        this.resetButton.gameObject.SetActive(true);
        // Confirm is shown at once so the player can end movement after fewer than three steps.
        this.confirmButton.gameObject.SetActive(true);
        toDoExplain.text = "レヴィアスの移動先を指定してください(残" + leftMoveNumInMovePhase + "回)";
        this.controllPhase = 2;
    }

    public void PushTsunmiButton()
    {
        this.myActButtons.SetActive(false);
        this.resetButton.gameObject.SetActive(true);

        //canTSUNAMIAttackLandが0でない時
        if(canTSUNAMIAttackLand.Count > 0)
        {
            toDoExplain.text = "津波攻撃を行う陸地を選択してください" +
            "\nこの行動はやり直せません";
            // The 3 energy is deducted on entering phase 3, before a land is chosen, and
            // TSUNAMIFunction confirms as soon as a land is picked.
            myGameStateManager.myGameStates.leviathEnergy -= 3;
            this.controllPhase = 3;
        }
        else
        {
            toDoExplain.text = "攻撃できる陸地がありません" +
            "\nやり直してください";
            this.controllPhase = -1;
        }
    }

    // 操作シーケンスの管理を行うupdate
    void Update()
    {
        // Phase -1 blocks all input. Phases 0 to 5 each map to one handler below, and any other
        // phase ignores the click.
        if(this.controllPhase == -1)
        {
            return;
        }
        
        if(Input.GetMouseButtonDown(0))
        {
            // The screen position is converted to world space, and OverlapPoint returns a collider
            // at that point or null for empty space; a null result ignores the click.
            myCollider2D = Physics2D.OverlapPoint(myCamera.ScreenToWorldPoint(Input.mousePosition));
            if(myCollider2D != null)
            {
                if(controllPhase == 0)
                {
                    this.SlectEvolveCardFunction(myCollider2D.name);
                }
                else if(controllPhase == 1)
                {
                    this.PredateFunction(myCollider2D.name);
                }
                else if(controllPhase == 2)
                {
                    this.BasicMoveFunction(myCollider2D.name);
                }
                else if(controllPhase == 3)
                {
                    this.TSUNAMIFunction(myCollider2D.name);
                }
                else if(controllPhase == 4)
                {
                    this.InVolcanusResonanceSelectAwakeningCard(myCollider2D.name);
                }
                else if(controllPhase == 5)
                {
                    this.InSHigaranamiFunction(myCollider2D.name);
                }
            }
        }

    }

    // 状態変数0の時に適応できるメソッド
    // カードを選択したときの処理
    private void SlectEvolveCardFunction(string selectedObjectNameArgu)
    {
        // Compares the clicked name with GetCardName of each hand card. The first match is taken
        // and the loop breaks; a click on anything else leaves phase 0 unchanged.
        foreach (int tmpCardID in myHandCardList)
        {
            if(myGameStateManager.GetCardName(tmpCardID) == selectedObjectNameArgu)
            {
                // Phase -1 stops further clicks until the use or reset button is pressed.
                this.controllPhase = -1;

                // selectedcardを更新
                this.selectedCardID = tmpCardID;

                // カードを使用済みにする
                myGameStateManager.myGameStates.cardPosition[tmpCardID] = 10;
                // The card's cardPosition entry is set to 10 and broadcast at selection time,
                // before the use button is pressed.
                myGameStateManager.SendAllGameStates();

                // boxの切り替え
                this.myActButtons.SetActive(false);
                this.resetButton.gameObject.SetActive(true);
                this.useCardButton.gameObject.SetActive(true);
                this.toDoExplain.text = myGameStateManager.GetCardAlias(tmpCardID) + "を使いますか？";

                // IDs 38, 41, 47 and 49 get a no-undo notice. The checks below then replace the
                // prompt for IDs 44, 49 and 50 when energy is under 4, 2 and 6 and hide the use
                // button, so reset is the only way out; for example, card 50 at energy 5 cannot be
                // used.
                if(tmpCardID == 38 || tmpCardID == 41 || tmpCardID == 47 || tmpCardID == 49)
                {
                    this.toDoExplain.text += "この行動はやり直せません";
                }

                // エネルギーが足りない時の処理
                if(tmpCardID == 44 && myGameStateManager.myGameStates.leviathEnergy < 4)
                {
                    this.toDoExplain.text = "エネルギーが足りません\nやり直してください";
                    this.useCardButton.gameObject.SetActive(false);
                }
                if(tmpCardID == 49 && myGameStateManager.myGameStates.leviathEnergy < 2)
                {
                    this.toDoExplain.text = "エネルギーが足りません\nやり直してください";
                    this.useCardButton.gameObject.SetActive(false);
                }
                if(tmpCardID == 50 && myGameStateManager.myGameStates.leviathEnergy < 6)
                {
                    this.toDoExplain.text = "エネルギーが足りません\nやり直してください";
                    this.useCardButton.gameObject.SetActive(false);
                }

                break;
            }
        }
    }

    // 状態変数1(行動==捕食)の時に適応できるメソッド
    // 捕食行動選択時の処理
    private void PredateFunction(string selectecObjectNameArgu)
    {
        // Only tiles from the list built at initialization are accepted, matched by the name
        // "SeaGrid" plus the tile index.
        foreach(int tmpGrid in canEatShipTilePos)
        {
            if(selectecObjectNameArgu == "SeaGrid" + tmpGrid)
            {
                // IndexOf finds the first ship on the chosen tile, and setting its entry to 0
                // removes only that ship. For example, energy 5 plus the 3 gained here is 8, which
                // is clamped to 7.
                int index = System.Array.IndexOf(myGameStateManager.myGameStates.shipPosition, tmpGrid);
                myGameStateManager.myGameStates.shipPosition[index] = 0;
                myGameStateManager.myGameStates.leviathEnergy += 3;
                if(myGameStateManager.myGameStates.leviathEnergy > 7)
                {
                    myGameStateManager.myGameStates.leviathEnergy = 7;
                }
                myGameStateManager.myGameStates.LogText += "\n" + tmpGrid + "の船が捕食された";
                myGameStateManager.SendAllGameStates();
                this.toDoExplain.text = "行動を確定してください";
                this.confirmButton.gameObject.SetActive(true);
                // Returning after one ship limits each action to a single predation.
                this.controllPhase = -1;
                return;
            }
        }
    }

    // 状態変数2の時に適応できるメソッド
    // 行動移動選択時の処理
    private void BasicMoveFunction(string selectedObjectNameArgu)
    {
        // Once all three steps are used, further clicks do nothing.
        if(this.leftMoveNumInMovePhase < 1)
        {
            return;
        }
        // Targets are recomputed from the current position on every click, so each step starts
        // where the previous one ended. Grids listed in mineTilePosition are excluded.
        List<int> myCanmoveGrid = new List<int>(myGameStateManager.GetAdjacentSeaGrids(myGameStateManager.myGameStates.leviathPosition));
        foreach(int haveMineGrid in myGameStateManager.myGameStates.mineTilePosition)
        {
            if(myCanmoveGrid.Contains(haveMineGrid))
            {
                myCanmoveGrid.Remove(haveMineGrid);
            }
        }

        foreach(int tmpGrid in myCanmoveGrid)
        {
            if(selectedObjectNameArgu == "SeaGrid" + tmpGrid)
            {
                // Each valid click moves one grid and broadcasts. For example, with 3 steps left,
                // the third step brings the count to 0 and the prompt switches to asking for
                // confirmation.
                myGameStateManager.myGameStates.leviathPosition = tmpGrid;
                this.leftMoveNumInMovePhase--;
                myGameStateManager.SendAllGameStates();
                if(leftMoveNumInMovePhase > 0)
                {
                    toDoExplain.text = "レヴィアスの移動先を指定してください(残" + leftMoveNumInMovePhase + "回)";
                }
                else
                {
                    this.toDoExplain.text = "行動を確定してください";
                }
            }
        }
    }

    // 状態変数3の時に適応できるメソッド
    private void TSUNAMIFunction(string selectedObjectNameArgu)
    {
        // Targets come from GetCanTSUNAMIAttackLand at initialization and are matched by the name
        // "LandGrid" plus the index. Indexes 0 to 4 map to the letters A to E for the log, and any
        // other index logs an empty letter.
        foreach(int tmpGrid in canTSUNAMIAttackLand)
        {
            if(selectedObjectNameArgu == "LandGrid" + tmpGrid)
            {
                string selectedLandAlias = "";
                if(tmpGrid == 0)
                {
                    selectedLandAlias = "A";
                }
                else if(tmpGrid == 1)
                {
                    selectedLandAlias = "B";
                }
                else if(tmpGrid == 2)
                {
                    selectedLandAlias = "C";
                }
                else if(tmpGrid == 3)
                {
                    selectedLandAlias = "D";
                }
                else if(tmpGrid == 4)
                {
                    selectedLandAlias = "E";
                }
                // A levee value of 41 or 42 stops the wave: the land is not flooded and the levee
                // value becomes 30.
                if(myGameStateManager.myGameStates.LeveeTilePosition[tmpGrid] == 41 
                || myGameStateManager.myGameStates.LeveeTilePosition[tmpGrid] == 42)
                {
                    myGameStateManager.myGameStates.LeveeTilePosition[tmpGrid] = 30;
                    myGameStateManager.myGameStates.LogText += "\n" + selectedLandAlias + "地点への津波を堤防が防いだ";
                }
                else
                {
                    // Without such a levee the land floods, and a levee value from 11 to 15 is
                    // also set to 30.
                    myGameStateManager.myGameStates.landFlooded[tmpGrid] = true;
                    if(10 < myGameStateManager.myGameStates.LeveeTilePosition[tmpGrid] 
                        && myGameStateManager.myGameStates.LeveeTilePosition[tmpGrid] < 16)
                     {
                         myGameStateManager.myGameStates.LeveeTilePosition[tmpGrid] = 30;
                     }
                    myGameStateManager.myGameStates.LogText += "\n" + selectedLandAlias + "地点が津波により沈没した";
                }
                // Confirmation follows at once, which passes the turn on and destroys this
                // cockpit.
                this.PushConfirmButton();
            }
        }
    }

    // CCockpitへのセットアップ
    private void AncientMemoryFunction()
    {
        // Hides this cockpit's prompt and buttons while the child cockpit runs. Energy gains 1,
        // clamped to 7, and the played card is set to -1.
        this.toDoExplain.gameObject.SetActive(false);
        this.resetButton.gameObject.SetActive(false);
        this.useCardButton.gameObject.SetActive(false);
        myGameStateManager.myGameStates.leviathEnergy ++;
        if(myGameStateManager.myGameStates.leviathEnergy > 7)
        {
            myGameStateManager.myGameStates.leviathEnergy = 7;
        }
        var cardPosition = myGameStateManager.myGameStates.cardPosition;
        cardPosition[this.selectedCardID] = -1;

        // Among IDs from 51 upward, picks the one with the highest cardPosition value. The strict
        // comparison keeps the lowest ID on ties; for example, values 2, 5 and 5 at IDs 51 to 53
        // pick 52.
        int latestAddedAwakeningCardID = 51;
        for(int i = 51; i < cardPosition.Length; i++)
        {
            if (cardPosition[latestAddedAwakeningCardID] < cardPosition[i])
            {
                latestAddedAwakeningCardID = i;
            }
        }
        myGameStateManager.myGameStates.cardPosition[latestAddedAwakeningCardID] = 10;
        myGameStateManager.myGameStates.LogText += "\nレヴィアスは古代の記憶を使った";
        // Retaining the state here makes resets inside the child cockpit roll back to this point,
        // after this card's effect.
        myGameStateManager.RetentGameStates(myGameStateManager.myGameStates);

        GameObject myAncientMemoryCockpitObj = Instantiate(this.AncientMemoryCockpit);
        AncientMemoryCockpit myAncientMemoryCockpit = myAncientMemoryCockpitObj.GetComponent<AncientMemoryCockpit>();
        myAncientMemoryCockpit.InitController(this.myGameStateManager, latestAddedAwakeningCardID);
        // Because the child is parented under this transform, destroying this cockpit also
        // destroys it.
        myAncientMemoryCockpitObj.transform.parent = this.transform;
    }

    private void VolcanusResonanceFunction()
    {
        // Like AncientMemoryFunction, this gains 1 energy clamped to 7 and retires the played
        // card. It then marks cards from ID 51 upward with 8 and 9 for the choice made in phase 4.
        this.resetButton.gameObject.SetActive(false);
        this.useCardButton.gameObject.SetActive(false);
        myGameStateManager.myGameStates.LogText += "\nレヴィアスはボルカルス共鳴を使った";
        this.toDoExplain.text = "先に使用する覚醒カードを選んでください";

        myGameStateManager.myGameStates.leviathEnergy ++;
        if(myGameStateManager.myGameStates.leviathEnergy > 7)
        {
            myGameStateManager.myGameStates.leviathEnergy = 7;
        }

        var cardPosition = myGameStateManager.myGameStates.cardPosition;
        cardPosition[this.selectedCardID] = -1;

        int latestAddedAwakeningCardID = 51;
        for(int i = 51; i < cardPosition.Length; i++)
        {
            if (cardPosition[latestAddedAwakeningCardID] < cardPosition[i])
            {
                latestAddedAwakeningCardID = i;
            }
        }
        // The second scan runs on the array after the first pick has been set to 8, and marks its
        // maximum with 9.
        myGameStateManager.myGameStates.cardPosition[latestAddedAwakeningCardID] = 8;
        latestAddedAwakeningCardID = 51;
        for(int i = 51; i < cardPosition.Length; i++)
        {
            if (cardPosition[latestAddedAwakeningCardID] < cardPosition[i])
            {
                latestAddedAwakeningCardID = i;
            }
        }
        myGameStateManager.myGameStates.cardPosition[latestAddedAwakeningCardID] = 9;
        // Retaining before the broadcast makes later resets return to this state with the 8 and 9
        // marks in place.
        myGameStateManager.RetentGameStates(myGameStateManager.myGameStates);
        myGameStateManager.SendAllGameStates();

        this.controllPhase = 4;
    }

    private void InVolcanusResonanceSelectAwakeningCard(string selectecObjectNameArgu)
    {
        // The two candidates are found by searching cardPosition for the values 8 and 9. Clicking
        // either one marks it 10 and opens a VolcanusResonanceCockpit for it as a child; any other
        // click keeps phase 4.
        int firstAwakeningCardID = System.Array.IndexOf(myGameStateManager.myGameStates.cardPosition, 8);
        int secondAwakeningCardID = System.Array.IndexOf(myGameStateManager.myGameStates.cardPosition, 9);
        if(selectecObjectNameArgu == this.myGameStateManager.GetCardName(firstAwakeningCardID))
        {
            this.controllPhase = -1;
            this.toDoExplain.gameObject.SetActive(false);
            myGameStateManager.myGameStates.cardPosition[firstAwakeningCardID] = 10;
            GameObject myVolcanusResonanceCockpitObj =  Instantiate(VolcanusResonanceCockpit);
            VolcanusResonanceCockpit myVolcanusResonanceCockpit = myVolcanusResonanceCockpitObj.GetComponent<VolcanusResonanceCockpit>();
            myVolcanusResonanceCockpit.InitController(this.myGameStateManager, firstAwakeningCardID);
            myVolcanusResonanceCockpitObj.transform.parent = this.transform;
        }
        else if(selectecObjectNameArgu == this.myGameStateManager.GetCardName(secondAwakeningCardID))
        {
            this.controllPhase = -1;
            this.toDoExplain.gameObject.SetActive(false);
            myGameStateManager.myGameStates.cardPosition[secondAwakeningCardID] = 10;
            GameObject myVolcanusResonanceCockpitObj =  Instantiate(VolcanusResonanceCockpit);
            VolcanusResonanceCockpit myVolcanusResonanceCockpit = myVolcanusResonanceCockpitObj.GetComponent<VolcanusResonanceCockpit>();
            myVolcanusResonanceCockpit.InitController(this.myGameStateManager, secondAwakeningCardID);
            myVolcanusResonanceCockpitObj.transform.parent = this.transform;
        }
    }

    public void InVolcanusReSelectCard()
    {
        // Public entry that puts this cockpit back into phase 4 with its prompt shown, so the 8
        // and 9 cards can be chosen between again.
        this.controllPhase = 4;
        this.toDoExplain.gameObject.SetActive(true);
    }

    private void AssaultFormFunction()
    {
    }

    private void SteamExplosionFunction()
    {
        // Retires every card marked 10, then removes every ship on the Leviath's grid or on an
        // adjacent sea grid. It gains 3 energy per ship, clamped to 7; for example, 2 ships at
        // energy 4 give 10, which is cut to 7.
        myGameStateManager.myGameStates.LogText += "\nレヴィアスは水蒸気爆発を使った";
        this.toDoExplain.text = "行動を確定してください";
        for(int i = 0; i < this.myGameStateManager.myGameStates.cardPosition.Length; i++)
        {
            // 進化能力カードの使用済み変数は非効率なのでこの作りにしている
            if(this.myGameStateManager.myGameStates.cardPosition[i] == 10)
            {
                this.myGameStateManager.myGameStates.cardPosition[i] = -1;
            }
        }

        List<int> tmpList = new List<int>(myGameStateManager.GetAdjacentSeaGrids(myGameStateManager.myGameStates.leviathPosition));
        tmpList.Add(myGameStateManager.myGameStates.leviathPosition);
        int reachNum = 0;
        for(int i = 0; i < myGameStateManager.myGameStates.shipPosition.Length; i++)
        {
            if(tmpList.Contains(myGameStateManager.myGameStates.shipPosition[i]))
            {
                myGameStateManager.myGameStates.shipPosition[i] = 0;
                reachNum++;
            }
        }
        myGameStateManager.myGameStates.leviathEnergy += 3 * reachNum;
        if(myGameStateManager.myGameStates.leviathEnergy > 7)
        {
            myGameStateManager.myGameStates.leviathEnergy = 7;
        }
        myGameStateManager.SendAllGameStates();
        // Only confirm remains, since the phase is still -1 from card selection.
        this.confirmButton.gameObject.SetActive(true);
    }

    private void SevenSunsFunction()
    {
        // Retires the cards marked 10, then sets energy straight to the maximum of 7.
        myGameStateManager.myGameStates.LogText += "\nレヴィアスは発光する七つの心臓を使った";
        this.toDoExplain.text = "行動を確定してください";
        // 進化能力カードを使用済みにする処理
        for(int i = 0; i < this.myGameStateManager.myGameStates.cardPosition.Length; i++)
        {
            // 進化能力カードの使用済み変数は非効率なのでこの作りにしている
            if(this.myGameStateManager.myGameStates.cardPosition[i] == 10)
            {
                this.myGameStateManager.myGameStates.cardPosition[i] = -1;
            }
        }

        this.myGameStateManager.myGameStates.leviathEnergy = 7;
        myGameStateManager.SendAllGameStates();
        this.confirmButton.gameObject.SetActive(true);
    }

    private void FlyRushFunction()
    {
        // Retires the cards marked 10 and costs 2 energy. It turns every levee value of 41 or 42
        // into 30, then calls TurnIntervalProcess directly rather than through PushConfirmButton.
        myGameStateManager.myGameStates.LogText += "\nレヴィアスは押し寄せる稚魚を使った";
        // 進化能力カードを使用済みにする処理
        for(int i = 0; i < this.myGameStateManager.myGameStates.cardPosition.Length; i++)
        {
            // 進化能力カードの使用済み変数は非効率なのでこの作りにしている
            if(this.myGameStateManager.myGameStates.cardPosition[i] == 10)
            {
                this.myGameStateManager.myGameStates.cardPosition[i] = -1;
            }
        }
        myGameStateManager.myGameStates.leviathEnergy -= 2;
        for(int i = 0; i < myGameStateManager.myGameStates.LeveeTilePosition.Length; i++)
        {
            if(myGameStateManager.myGameStates.LeveeTilePosition[i] == 41 || myGameStateManager.myGameStates.LeveeTilePosition[i] == 42)
            {
                myGameStateManager.myGameStates.LeveeTilePosition[i] = 30;
            }
        }
        this.myGameStateManager.TurnIntervalProcess();
    }

    private void SHIGARANAMIFunction()
    {
        //canTSUNAMIAttackLandが0でない時
        if(canTSUNAMIAttackLand.Count > 0)
        {
            // Reuses the tsunami target list. With targets it enters phase 5; otherwise the phase
            // stays -1 from card selection, so only reset is possible.
            toDoExplain.text = "津波攻撃を行う陸地を選択してください" +
            "\nこの行動はやり直せません";
            myGameStateManager.myGameStates.LogText += "\nレヴィアスは超臨界水流シガラナミを使った";
            this.controllPhase = 5;
        }
        else
        {
            toDoExplain.text = "攻撃できる陸地がありません" +
            "\nやり直してください";
        }
    }

    // 以下、進化能力を使ってからのサイクル
    private void InSHigaranamiFunction(string selectedObjectNameArgu)
    {
        // Matches targets and assigns letters as TSUNAMIFunction does, but here levee values 41
        // and 42 do not stop the wave: the land floods and the levee becomes 30.
        foreach(int tmpGrid in canTSUNAMIAttackLand)
        {
            if(selectedObjectNameArgu == "LandGrid" + tmpGrid)
            {
                string selectedLandAlias = "";
                if(tmpGrid == 0)
                {
                    selectedLandAlias = "A";
                }
                else if(tmpGrid == 1)
                {
                    selectedLandAlias = "B";
                }
                else if(tmpGrid == 2)
                {
                    selectedLandAlias = "C";
                }
                else if(tmpGrid == 3)
                {
                    selectedLandAlias = "D";
                }
                else if(tmpGrid == 4)
                {
                    selectedLandAlias = "E";
                }
                if(myGameStateManager.myGameStates.LeveeTilePosition[tmpGrid] == 41 
                || myGameStateManager.myGameStates.LeveeTilePosition[tmpGrid] == 42)
                {
                    myGameStateManager.myGameStates.landFlooded[tmpGrid] = true;
                    myGameStateManager.myGameStates.LeveeTilePosition[tmpGrid] = 30;
                    myGameStateManager.myGameStates.LogText += "\n" + selectedLandAlias + "地点が津波により沈没した";
                }
                else
                {
                    myGameStateManager.myGameStates.landFlooded[tmpGrid] = true;
                    if(10 < myGameStateManager.myGameStates.LeveeTilePosition[tmpGrid] 
                        && myGameStateManager.myGameStates.LeveeTilePosition[tmpGrid] < 16)
                     {
                         myGameStateManager.myGameStates.LeveeTilePosition[tmpGrid] = 30;
                     }
                    myGameStateManager.myGameStates.LogText += "\n" + selectedLandAlias + "地点が津波により沈没した";
                }
                // 進化能力カードを使用済みにする処理
                for(int i = 0; i < this.myGameStateManager.myGameStates.cardPosition.Length; i++)
                {
                    // 進化能力カードの使用済み変数は非効率なのでこの作りにしている
                    if(this.myGameStateManager.myGameStates.cardPosition[i] == 10)
                    {
                        this.myGameStateManager.myGameStates.cardPosition[i] = -1;
                    }
                }
                // The 6 energy cost is taken once the wave lands, after the cards marked 10 are
                // retired, and then the turn is confirmed.
                this.myGameStateManager.myGameStates.leviathEnergy -= 6;
                this.PushConfirmButton();
            }
        }
    }
}
