/*
 * Runs an effect card through the shared base class, like AncientMemoryCockpit, but its confirm
 * can chain into another card. Confirm discards cards at position 10. If a card sits at 8 or 9,
 * confirm moves it to 10 and reruns InitController for it; otherwise it ends the turn. Reset
 * restores the retained state, asks the parent LeviathNormalTurnCockpit to reselect and removes
 * only this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class VolcanusResonanceCockpit : NewBehaviourAwakeningCards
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

    public void InitController(GameStateManager GameStateManagerArgu, int usingAwakeningCardIDArgu)
    {
        myGameStateManager = GameStateManagerArgu;
        InitializeAwakeningCardsClass(myGameStateManager, this); // 覚醒能力処理用のクラスを呼ぶ

        string usingCardAlias = myGameStateManager.GetCardAlias(usingAwakeningCardIDArgu);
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

        // The reset button is shown after the effect routine, overriding the hiding done by
        // instant effects, so reset remains available for every card.
        myResetButton.gameObject.SetActive(true);
    }

    public void PushResetButton()
    {
        // controlPhase goes to -1 first so Update ignores clicks while the parent reselects.
        controlPhase = -1;
        transform.parent.GetComponent<LeviathNormalTurnCockpit>().InVolcanusReSelectCard();
        myGameStateManager.myGameStates = new GameStates(myGameStateManager.CallRetentedGameStates());
        myGameStateManager.SendAllGameStates();
        // Only this object is destroyed here, whereas confirm destroys the parent.
        Destroy(gameObject);
    }

    public void PushConfirmButton()
    {
        int volcanusCardPos = -1;
        // If several cards are at 8 or 9, the last index wins; for example, [10,3,8,9] becomes
        // [-1,3,8,9] and picks index 3.
        for (int i = 0; i < myGameStateManager.myGameStates.cardPosition.Length; i++)
        {
            if (myGameStateManager.myGameStates.cardPosition[i] == 10)
            {
                myGameStateManager.myGameStates.cardPosition[i] = -1;
            }
            if (myGameStateManager.myGameStates.cardPosition[i] == 8)
            {
                volcanusCardPos = i;
            }
            if (myGameStateManager.myGameStates.cardPosition[i] == 9)
            {
                volcanusCardPos = i;
            }
        }

        if (volcanusCardPos == -1)
        {
            myGameStateManager.nowMyTurnBool = false;
            myGameStateManager.TurnIntervalProcess();
            Destroy(transform.parent.gameObject);
        }
        else
        { // ボルカルス共鳴でカード選択を行っていた場合は、カード選択をやり直す
            myGameStateManager.myGameStates.cardPosition[volcanusCardPos] = 10;
            // controlPhase is cleared before InitController, because the parameterless initializer
            // would otherwise replay the previous interactive effect before the new card's effect
            // runs.
            controlPhase = -1;
            InitController(myGameStateManager, volcanusCardPos);
        }
    }
}
