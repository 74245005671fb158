/*
 * Lets the Leviathan player pick its starting grid: a click on sea grid 27, 29 or 31 sets
 * leviathPosition, broadcasts it and shows confirm. After that, moved blocks further clicks until
 * reset clears it. Confirming appends a log line that names only the three candidates and hands
 * the turn back to the manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeviathFirstTurnCockpit : MonoBehaviour
{
    GameStateManager myGameStateManager;
    [SerializeField] Text toDoExplain;
    [SerializeField] Button confirmButton;

    Camera myCamera;
    Collider2D myCollider2D;

    /// <summary>
    /// Set after the first valid pick; while true, Update ignores clicks.
    /// </summary>
    bool moved;

    /// <summary>
    /// 各種初期化
    /// </summary>
    /// <param name="GameStateManagerArgu">自クラス呼び出しのためGameStates更新に使用</param>
    public void InitController(GameStateManager GameStateManagerArgu)
    {
        myGameStateManager = GameStateManagerArgu;
        myCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        InitController();
    }

    public void InitController()
    {
        moved = false;
        toDoExplain.text = "レヴィアスの初期位置\n(27,29,31)\nを選んでください";
        confirmButton.gameObject.SetActive(false);
    }

    public void PushResetButton()
    {
        // InitController clears moved and hides confirm; restoring the retained snapshot then
        // undoes the chosen position.
        InitController();
        myGameStateManager.myGameStates = new GameStates(myGameStateManager.CallRetentedGameStates());
        myGameStateManager.SendAllGameStates();
    }

    /// <summary>
    /// ターン終了処理
    /// </summary>
    public void PushConfirmButton()
    {
        //初期ログ
        myGameStateManager.myGameStates.LogText += "レヴィアスは27,29,31の何処かにいる";
        // The log line is added before TurnIntervalProcess, so it is part of the state the manager
        // handles next.
        myGameStateManager.nowMyTurnBool = false;
        myGameStateManager.TurnIntervalProcess();
        //自分自身を消去して終了
        Destroy(this.gameObject);
    }

    /// <summary>
    /// 押したオブジェクトに対して処理
    /// </summary>
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            myCollider2D = Physics2D.OverlapPoint(myCamera.ScreenToWorldPoint(Input.mousePosition));
            // Clicks on grids other than the three candidates change nothing.
            if (myCollider2D != null && !moved)
            {
                if (myCollider2D.gameObject.name == "SeaGrid27")
                {
                    myGameStateManager.myGameStates.leviathPosition = 27;
                    myGameStateManager.SendAllGameStates();
                    toDoExplain.text = "行動を確定してください";
                    moved = true;
                    confirmButton.gameObject.SetActive(true);
                }
                else if (myCollider2D.gameObject.name == "SeaGrid29")
                {
                    myGameStateManager.myGameStates.leviathPosition = 29;
                    myGameStateManager.SendAllGameStates();
                    toDoExplain.text = "行動を確定してください";
                    moved = true;
                    confirmButton.gameObject.SetActive(true);
                }
                else if (myCollider2D.gameObject.name == "SeaGrid31")
                {
                    myGameStateManager.myGameStates.leviathPosition = 31;
                    myGameStateManager.SendAllGameStates();
                    toDoExplain.text = "行動を確定してください";
                    moved = true;
                    confirmButton.gameObject.SetActive(true);
                }
            }
        }
    }
}
