/*
 * Runs the effect of one drawn card and then passes control back to the turn flow. InitController
 * stores the game state manager and points the base class at this object's text and buttons. It
 * then looks up the card's alias and calls the matching effect routine in the base class; an alias
 * that matches none of the seven does nothing. Reset restores the retained state, and confirm ends
 * the turn.
 */
using UnityEngine;
using UnityEngine.UI;

public class AncientMemoryCockpit : NewBehaviourAwakeningCards
{
    // インスペクタから各種設定する部分
    [SerializeField]
    public Text ToDoExplain;

    [SerializeField]
    public Button myResetButton;

    [SerializeField]
    public Button myConfirmButton;

    // 変数を宣言する場所
    private GameStateManager myGameStateManager; // ゲーム情報を管理するクラス

    public void InitController(GameStateManager GameStateManagerArgu, int drawingAwakeningCardArgu)
    {
        myGameStateManager = GameStateManagerArgu;
        InitializeAwakeningCardsClass(myGameStateManager, this); // 覚醒能力処理用のクラスを呼ぶ

        string usingCardAlias = myGameStateManager.GetCardAlias(drawingAwakeningCardArgu);
        if (usingCardAlias == "ユグドラサス発芽")
        {
            YggdrasusSproutFunction();
        }
        else if (usingCardAlias == "魚群捕食")
        {
            PredateFishesFunction();
        }
        else if (usingCardAlias == "腐食突風")
        {
            CorrosiveGustFunction();
        }
        else if (usingCardAlias == "思考感知")
        {
            ClairvoyanceFunction();
        }
        else if (usingCardAlias == "瞬発移動")
        {
            QuickMoveFunction();
        }
        else if (usingCardAlias == "異常潮流")
        {
            ExtremeTidesFunction();
        }
        else if (usingCardAlias == "ボルカルス地震")
        {
            VolcanusQuakeFunction();
        }
    }

    public void PushResetButton()
    {
        // Rebuilds the live state from the retained copy. The parameterless initializer then
        // re-runs whichever interactive effect controlPhase names, so a half-finished move or mine
        // shift starts over from the restored values.
        myGameStateManager.myGameStates = new GameStates(myGameStateManager.CallRetentedGameStates());
        InitializeAwakeningCardsClass();
        myGameStateManager.SendAllGameStates();
    }

    public void PushConfirmButton()
    {
        // Every card whose position is 10 becomes -1 before the turn ends; for example, positions
        // [10,3,10] become [-1,3,-1].
        for (int i = 0; i < myGameStateManager.myGameStates.cardPosition.Length; i++)
        {
            if (myGameStateManager.myGameStates.cardPosition[i] == 10)
            {
                myGameStateManager.myGameStates.cardPosition[i] = -1;
            }
        }
        myGameStateManager.nowMyTurnBool = false;
        myGameStateManager.TurnIntervalProcess();
        // Destroying the parent removes the whole cockpit tree, including this component.
        Destroy(transform.parent.gameObject);
    }
}
