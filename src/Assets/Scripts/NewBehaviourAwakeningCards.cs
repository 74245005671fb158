/*
 * Holds the seven card effects shared by the cockpits that derive from it. Each initializer
 * overload takes a cockpit's text and buttons plus the main camera. The instant effects change the
 * game state, set the prompt and show confirm. Quick move, extreme tides and quake instead set
 * controlPhase, and Update sends later clicks to the matching handler. The parameterless
 * initializer re-runs the effect that controlPhase names, which is how a reset after restoring
 * state starts the current step over.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NewBehaviourAwakeningCards : MonoBehaviour
{
    /// <summary>
    /// These references come from the cockpit passed to an initializer overload, and every effect
    /// and handler uses them, so an overload must run before any effect is called.
    /// </summary>
    private GameStateManager awakeningGameStateManager;
    private Text awakeningExplain;
    private Button awakeningResetButton;
    private Button awakeningConfirmButton;

    // 管理用フラグ = -1:操作なし線, 1:瞬発移動, 2:異常潮流, 3:ボルカルス地震
    public int controlPhase = -1;

    // 瞬発移動のカード処理用変数
    private int quicMoveLeftMoveNum;

    // 異常潮流のカード処理用変数
    private int extremeTidesSelectedMineID;

    // ボルカルス地震のカード処理用変数
    private bool canSelectLevee;

    // マウスクリック用変数
    private Camera awakeningCamera;
    private Collider2D awakeningCollider2D;

    public void InitializeAwakeningCardsClass(GameStateManager gameStateManagerArgu, LeviathAwakeningTurnCockpit leviathAwakeningTurnCockpitArgu)
    {
        awakeningCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        awakeningGameStateManager = gameStateManagerArgu;
        awakeningExplain = leviathAwakeningTurnCockpitArgu.ToDoExplain;
        awakeningResetButton = leviathAwakeningTurnCockpitArgu.myResetButton;
        awakeningConfirmButton = leviathAwakeningTurnCockpitArgu.myConfirmButton;
        InitializeAwakeningCardsClass();
    }

    public void InitializeAwakeningCardsClass(GameStateManager gameStateManagerArgu, AncientMemoryCockpit ancientMemoryCockpitArgu)
    {
        awakeningCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        awakeningGameStateManager = gameStateManagerArgu;
        awakeningExplain = ancientMemoryCockpitArgu.ToDoExplain;
        awakeningResetButton = ancientMemoryCockpitArgu.myResetButton;
        awakeningConfirmButton = ancientMemoryCockpitArgu.myConfirmButton;
        InitializeAwakeningCardsClass();
    }

    public void InitializeAwakeningCardsClass(GameStateManager gameStateManagerArgu, VolcanusResonanceCockpit volcanusResonanceCockpitArgu)
    {
        awakeningCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        awakeningGameStateManager = gameStateManagerArgu;
        awakeningExplain = volcanusResonanceCockpitArgu.ToDoExplain;
        awakeningResetButton = volcanusResonanceCockpitArgu.myResetButton;
        awakeningConfirmButton = volcanusResonanceCockpitArgu.myConfirmButton;
        InitializeAwakeningCardsClass();
    }

    public void InitializeAwakeningCardsClass()
    {
        // With controlPhase at -1 nothing is replayed, so a caller sets it to -1 first when no
        // earlier effect should run again.
        if (controlPhase == 1)
        {
            QuickMoveFunction();
        }
        else if (controlPhase == 2)
        {
            ExtremeTidesFunction();
        }
        else if (controlPhase == 3)
        {
            VolcanusQuakeFunction();
        }
    }

    public void YggdrasusSproutFunction()
    {
        bool check = false;
        int[] temporaryLeveeTilePosition = awakeningGameStateManager.myGameStates.LeveeTilePosition;
        for (int i = 0; i < temporaryLeveeTilePosition.Length; i++)
        {
            // Only the first tile whose value lies strictly between 10 and 16 becomes 20, because
            // the break stops after one tile.
            if (10 < temporaryLeveeTilePosition[i] && temporaryLeveeTilePosition[i] < 16)
            {
                temporaryLeveeTilePosition[i] = 20;
                check = true;
                break;
            }
        }

        if (check)
        {
            awakeningGameStateManager.myGameStates.LogText += "\n怪獣ユグドラサスの末端体により堤防資材が1つ廃棄された";
            awakeningExplain.text = "資材エリアの堤防を一つ廃棄しました\n行動を確定してください";
        }
        else
        {
            awakeningGameStateManager.myGameStates.LogText += "\n怪獣ユグドラサスの末端体が現れたが被害は出なかった";
            awakeningExplain.text = "廃棄できる堤防は存在しません\n行動を確定してください";
        }
        // The change is already applied at this point, so reset is hidden and only confirm is
        // offered.
        awakeningResetButton.gameObject.SetActive(false);
        awakeningConfirmButton.gameObject.SetActive(true);
        awakeningGameStateManager.SendAllGameStates();
    }

    public void PredateFishesFunction()
    {
        awakeningGameStateManager.myGameStates.leviathEnergy += 2;
        // Energy is capped at 7; for example, 6 rises to 8 and is clamped back to 7.
        if (awakeningGameStateManager.myGameStates.leviathEnergy > 7)
        {
            awakeningGameStateManager.myGameStates.leviathEnergy = 7;
        }
        awakeningGameStateManager.myGameStates.LogText += "\n魚群捕食によりレヴィアスはエネルギーを2得た";
        awakeningExplain.text = "エネルギーを2得ました\n行動を確定してください";
        awakeningResetButton.gameObject.SetActive(false);
        awakeningConfirmButton.gameObject.SetActive(true);
        awakeningGameStateManager.SendAllGameStates();
    }

    public void CorrosiveGustFunction()
    {
        int leftRemoveNum = 2;
        int[] temporaryMineTilePosition = awakeningGameStateManager.myGameStates.mineTilePosition;
        // Up to two entries with value 0 become -1, in index order; for example, [0,5,0,0] becomes
        // [-1,5,-1,0]. If fewer than two such entries exist, only those found change.
        for (int i = 0; i < temporaryMineTilePosition.Length; i++)
        {
            if (temporaryMineTilePosition[i] == 0)
            {
                temporaryMineTilePosition[i] = -1;
                leftRemoveNum--;
            }

            if (leftRemoveNum == 0)
            {
                break;
            }
        }

        awakeningGameStateManager.myGameStates.LogText += "\n腐食突風により使用できる機雷が減少した";
        awakeningExplain.text = "未使用の機雷を2つゲームから除きました\n行動を確定してください";
        awakeningResetButton.gameObject.SetActive(false);
        awakeningConfirmButton.gameObject.SetActive(true);
        awakeningGameStateManager.SendAllGameStates();
    }

    public void ClairvoyanceFunction()
    {
        awakeningGameStateManager.myGameStates.LogText += "\nレヴィアスに手札を確認された";
        awakeningExplain.text = "カードを確認してください\n行動を確定してください";
        awakeningGameStateManager.SendAllGameStates();
        awakeningGameStateManager.ClairvoyanceHumanCards();
        awakeningResetButton.gameObject.SetActive(false);
        awakeningConfirmButton.gameObject.SetActive(true);
    }

    public void QuickMoveFunction()
    {
        // The state is sent before the log line is appended, so the new text goes out with the
        // next send, such as the one after the first move.
        awakeningGameStateManager.SendAllGameStates();
        controlPhase = 1;
        // Two moves are allowed, and confirm is shown at once, so the player may stop after zero
        // or one move.
        quicMoveLeftMoveNum = 2;
        awakeningGameStateManager.myGameStates.LogText += "\n瞬発移動によりレヴィアスは最大2マス移動した";
        awakeningExplain.text = "レヴィアスの移動先を指定してください(残" + quicMoveLeftMoveNum + "回)";
        awakeningResetButton.gameObject.SetActive(true);
        awakeningConfirmButton.gameObject.SetActive(true);
    }

    public void ExtremeTidesFunction()
    {
        awakeningGameStateManager.SendAllGameStates();
        bool existMine = false;

        foreach (int mineGrid in awakeningGameStateManager.myGameStates.mineTilePosition)
        {
            // A mine counts as on the board when its value is 1 to 32. With none on the board,
            // controlPhase goes to -1 and only confirm is offered.
            if (0 < mineGrid && mineGrid < 33)
            {
                existMine = true;
            }
        }

        if (existMine)
        {
            controlPhase = 2;
            // -1 means no mine has been picked yet. ExtremeTidesUpdate later stores the picked
            // index here, and then -10 once the mine has moved.
            extremeTidesSelectedMineID = -1;
            awakeningGameStateManager.myGameStates.LogText += "\n異常潮流により機雷が流れされた";
            awakeningExplain.text = "移動させる機雷を選択してください";
            awakeningResetButton.gameObject.SetActive(true);
        }
        else
        {
            controlPhase = -1;
            awakeningGameStateManager.myGameStates.LogText += "\n異常潮流が発生したが何も起こらなかった";
            awakeningExplain.text = "動かせる機雷がありません\n行動を確定してください";
        }

        awakeningConfirmButton.gameObject.SetActive(true);
    }

    public void VolcanusQuakeFunction()
    {
        awakeningGameStateManager.SendAllGameStates();
        bool canSelectLeveeRemove = false;
        foreach (int temporaryLevee in awakeningGameStateManager.myGameStates.LeveeTilePosition)
        {
            // Only tiles at 41 or 42 can be returned. On that path confirm stays hidden until
            // VolcanusQuakeUpdate has returned one.
            if (temporaryLevee == 41 || temporaryLevee == 42)
            {
                canSelectLeveeRemove = true;
            }
        }

        if (canSelectLeveeRemove)
        {
            controlPhase = 3;
            canSelectLevee = true;
            awakeningGameStateManager.myGameStates.LogText += "\nボルカルス地震により堤防が無くなった";
            awakeningExplain.text = "資材エリアに戻す堤防を選択してください";
            awakeningResetButton.gameObject.SetActive(true);
        }
        else
        {
            controlPhase = -1;
            awakeningGameStateManager.myGameStates.LogText += "\nボルカルス地震が発生したが何も起こらなかった";
            awakeningExplain.text = "資材エリアに戻せる堤防がありません\n行動を確定してください";
            awakeningConfirmButton.gameObject.SetActive(true);
        }
    }

    private void Update()
    {
        // -1 means no effect is waiting for a click. Otherwise the collider under the mouse, found
        // through the main camera, is passed by name to the handler for the current phase.
        if (controlPhase == -1)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            awakeningCollider2D = Physics2D.OverlapPoint(awakeningCamera.ScreenToWorldPoint(Input.mousePosition));
            
            if (awakeningCollider2D != null)
            {
                if (controlPhase == 1)
                {
                    QuickMoveUpdate(awakeningCollider2D.name);
                }
                else if (controlPhase == 2)
                {
                    ExtremeTidesUpdate(awakeningCollider2D.name);
                }
                else if (controlPhase == 3)
                {
                    VolcanusQuakeUpdate(awakeningCollider2D.name);
                }
            }
        }
    }

    private void QuickMoveUpdate(string selectedNameArgu)
    {
        if (quicMoveLeftMoveNum > 0)
        {
            // Moves go to grids adjacent to the current position, minus any grid that holds a
            // mine.
            List<int> SeaGridPosition = new List<int>(awakeningGameStateManager.GetAdjacentSeaGrids(awakeningGameStateManager.myGameStates.leviathPosition));
            foreach (int mineGrid in awakeningGameStateManager.myGameStates.mineTilePosition)
            {
                if (SeaGridPosition.Contains(mineGrid))
                {
                    SeaGridPosition.Remove(mineGrid);
                }
            }

            foreach (int SeaGrid in SeaGridPosition)
            {
                if (selectedNameArgu == "SeaGrid" + SeaGrid)
                {
                    awakeningGameStateManager.myGameStates.leviathPosition = SeaGrid;
                    quicMoveLeftMoveNum--;

                    // Each accepted click uses one move. At zero, further clicks are ignored,
                    // although controlPhase stays 1.
                    if (quicMoveLeftMoveNum > 0)
                    {
                        awakeningExplain.text = "レヴィアスの移動先を指定してください(残" + quicMoveLeftMoveNum + "回)";
                    }
                    else
                    {
                        awakeningExplain.text = "行動を確定してください";
                    }
                    awakeningGameStateManager.SendAllGameStates();
                }
            }
        }
    }

    private void ExtremeTidesUpdate(string selectecNameArgu)
    {
        if (extremeTidesSelectedMineID == -10)
        {
            return;
        }

        if (extremeTidesSelectedMineID == -1)
        {
            // Every entry is checked, so if more than one mine matches the clicked name, the last
            // index is kept.
            for (int i = 0; i < awakeningGameStateManager.myGameStates.mineTilePosition.Length; i++)
            {
                if (selectecNameArgu == "SeaGrid" + awakeningGameStateManager.myGameStates.mineTilePosition[i])
                {
                    extremeTidesSelectedMineID = i;
                    awakeningExplain.text = awakeningGameStateManager.myGameStates.mineTilePosition[i] + "の機雷の移動先を指定してください";
                }
            }
        }
        else
        {
            // Destinations are the picked mine's adjacent grids, excluding any grid that holds a
            // mine.
            List<int> SeaGridPosition = new List<int>(awakeningGameStateManager.GetAdjacentSeaGrids(awakeningGameStateManager.myGameStates.mineTilePosition[extremeTidesSelectedMineID]));
            foreach (int mineGrid in awakeningGameStateManager.myGameStates.mineTilePosition)
            {
                if (SeaGridPosition.Contains(mineGrid))
                {
                    SeaGridPosition.Remove(mineGrid);
                }
            }

            foreach (int SeaGrid in SeaGridPosition)
            {
                if (selectecNameArgu == "SeaGrid" + SeaGrid)
                {
                    awakeningGameStateManager.myGameStates.mineTilePosition[extremeTidesSelectedMineID] = SeaGrid;
                    awakeningGameStateManager.SendAllGameStates();
                    // -10 ends the effect, so later clicks return at the top of this method.
                    extremeTidesSelectedMineID = -10;
                    awakeningExplain.text = "行動を確定してください";
                }
            }
        }

    }

    private void VolcanusQuakeUpdate(string selectecNameArgu)
    {
        if (canSelectLevee == false)
        {
            return;
        }

        for (int i = 0; i < awakeningGameStateManager.myGameStates.LeveeTilePosition.Length; i++)
        {
            if (selectecNameArgu == "LeveeTile" + i)
            {
                if (awakeningGameStateManager.myGameStates.LeveeTilePosition[i] == 41
                    || awakeningGameStateManager.myGameStates.LeveeTilePosition[i] == 42)
                {
                    // The clicked tile's value becomes 10, and setting canSelectLevee to false
                    // limits the quake to one tile.
                    awakeningGameStateManager.myGameStates.LeveeTilePosition[i] = 10;
                    awakeningGameStateManager.SendAllGameStates();
                    canSelectLevee = false;
                    awakeningExplain.text = "行動を確定してください";
                    awakeningConfirmButton.gameObject.SetActive(true);
                }
            }
        }
    }

}
