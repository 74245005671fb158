/*
 * Runs the Leviathan's awakening turn: the draw button discards the current focus card and draws
 * the awakening card with the highest cardPosition value from index 51 upward. The drawn card's
 * effect then runs through the inherited NewBehaviourAwakeningCards functions. The state right
 * after the draw is stored with RetentGameStates, so reset returns to it rather than to before the
 * draw. Confirming discards the drawn card and ends the turn.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeviathAwakeningTurnCockpit : NewBehaviourAwakeningCards
{
    [SerializeField] public Text ToDoExplain;
    [SerializeField] Button myDrawAwakeningCardButton;
    [SerializeField] public Button myResetButton;
    [SerializeField] public Button myConfirmButton;

    GameStateManager myGameStateManager;
    int nowFocusCard;
    int drawingAwakeningCard;

    /// <summary>
    /// 各種初期化
    /// </summary>
    /// <param name="GameStateManagerArgu">自クラス呼び出しのため</param>
    /// <param name="nowFocusCardArgu">現在選択しているカード番号</param>
    public void InitController(GameStateManager GameStateManagerArgu, int nowFocusCardArgu)
    {
        myGameStateManager = GameStateManagerArgu;
        nowFocusCard = nowFocusCardArgu;
        ToDoExplain.text = "覚醒能力カードを引いてください";

        //UIオン/オフ
        myResetButton.gameObject.SetActive(false);
        myConfirmButton.gameObject.SetActive(false);
    }

    public void PushDrawAwakeningCard()
    {
        myDrawAwakeningCardButton.gameObject.SetActive(false);
        int[] cardPosition = myGameStateManager.myGameStates.cardPosition;
        cardPosition[nowFocusCard] = -1;
        //若い番号ほど早く引ける
        drawingAwakeningCard = 51;
        // Starting at 51 and replacing only on a strictly greater value keeps the lower index on
        // ties, e.g. values 3, 5, 5 at 51, 52, 53 pick 52.
        for (int i = 51; i < cardPosition.Length; i++)
        {
            if (cardPosition[drawingAwakeningCard] < cardPosition[i])
            {
                drawingAwakeningCard = i;
            }
        }
        myGameStateManager.myGameStates.cardPosition[drawingAwakeningCard] = 10;
        // The snapshot is taken after the draw, so a later reset keeps the drawn card and only
        // undoes its effect.
        myGameStateManager.RetentGameStates(myGameStateManager.myGameStates);
        InitializeAwakeningCardsClass(myGameStateManager, this);
        string nowCardAlias = myGameStateManager.GetCardAlias(drawingAwakeningCard);
        // An alias not in this chain runs no effect.
        if (nowCardAlias == "ユグドラサス発芽")
        {
            YggdrasusSproutFunction();
        }
        else if (nowCardAlias == "魚群捕食")
        {
            PredateFishesFunction();
        }
        else if (nowCardAlias == "腐食突風")
        {
            CorrosiveGustFunction();
        }
        else if (nowCardAlias == "思考感知")
        {
            ClairvoyanceFunction();
        }
        else if (nowCardAlias == "瞬発移動")
        {
            QuickMoveFunction();
        }
        else if (nowCardAlias == "異常潮流")
        {
            ExtremeTidesFunction();
        }
        else if (nowCardAlias == "ボルカルス地震")
        {
            VolcanusQuakeFunction();
        }
    }

    public void PushResetButton()
    {
        myConfirmButton.gameObject.SetActive(false);
        myGameStateManager.myGameStates = new GameStates(myGameStateManager.CallRetentedGameStates());
        // The parameterless InitializeAwakeningCardsClass runs after the restore, so it sees the
        // restored state before it is broadcast.
        InitializeAwakeningCardsClass();
        myGameStateManager.SendAllGameStates();
    }

    public void PushConfirmButton()
    {
        // The drawn card leaves play only on confirm, so resets before that keep it at 10.
        myGameStateManager.myGameStates.cardPosition[drawingAwakeningCard] = -1;
        myGameStateManager.nowMyTurnBool = false;
        myGameStateManager.TurnIntervalProcess();
        Destroy(this.gameObject);
    }
}
