/*
 * Handles a Leviath turn after it touches a mine: the player clicks one adjacent sea grid without
 * a mine, the Leviath moves there once, and the player confirms. InitController stores the
 * GameStateManager, the camera and the adjacent sea grids of the current position. Update then
 * turns a left click into a collider and checks its name against "SeaGrid" plus the index. A move
 * edits the shared myGameStates and is broadcast through SendAllGameStates.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Photon.Pun;
using Photon.Realtime;

public class LeviathOnMineTurnCockpit : MonoBehaviour
{
    // 操作シーケンスを進行させるGameStateManager
    private GameStateManager myGameStateManager;

    // 説明テキスト
    [SerializeField]
    private UnityEngine.UI.Text toDoExplain;

    // 確定ボタン
    [SerializeField]
    private UnityEngine.UI.Button confirmButton;

    // レヴィアスのゲームオブジェクトの動きを制御する
    public Camera myCamera;
    public Collider2D myCollider2D;

    /// <summary>
    /// Adjacent sea grids, computed once at initialization from the position before the move.
    /// </summary>
    private int[] canMoveGrid;
    /// <summary>
    /// Cleared after one move so Update ignores later clicks, until InitController sets it back.
    /// </summary>
    private bool canMove;

    public void InitController(GameStateManager GameStateManagerArgu)
    {
        // GameStateManagerの取得
        this.myGameStateManager = GameStateManagerArgu;
    
        // カメラの取得
        this.myCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();

        this.canMoveGrid = this.myGameStateManager.GetAdjacentSeaGrids(this.myGameStateManager.myGameStates.leviathPosition).ToArray();

        this.InitController();
    }

    private void InitController()
    {
        this.canMove = true;
        this.toDoExplain.text = "機雷に接触しました\nレヴィアスの移動先を指定してください";
        this.confirmButton.gameObject.SetActive(false);
    }

    // 共通のリセット処理
    public void PushResetButton()
    {
        this.InitController();
        // Reset reopens the move and restores the retained state, and the broadcast undoes the
        // move for every receiver.
        this.myGameStateManager.myGameStates = new GameStates(myGameStateManager.CallRetentedGameStates());
        this.myGameStateManager.SendAllGameStates();
    }

    // 共通の確定処理
    public void PushConfirmButton()
    {
        // Passes the turn on through TurnIntervalProcess, then destroys this cockpit.
        myGameStateManager.nowMyTurnBool = false;
        myGameStateManager.TurnIntervalProcess();

        // destroy
        Destroy(this.gameObject);
    }

    // 操作シーケンスの管理を行うupdate
    void Update()
    {
        if(!this.canMove)
        {
            return;
        }

        if(Input.GetMouseButtonDown(0))
        {
            myCollider2D = Physics2D.OverlapPoint(myCamera.ScreenToWorldPoint(Input.mousePosition));
            // クリックした隣接マスに機雷がなければ移動する
            if(myCollider2D != null)
            {
                foreach(int tmpGrid in this.canMoveGrid)
                {
                    if(myCollider2D.name == "SeaGrid" + tmpGrid)
                    {
                        foreach(int haveMineGrid in myGameStateManager.myGameStates.mineTilePosition)
                        {
                            // A clicked grid that holds a mine is rejected by returning early,
                            // leaving canMove true so another grid can be tried.
                            if(haveMineGrid == tmpGrid)
                            {
                                return;
                            }
                        }
                        this.myGameStateManager.myGameStates.leviathPosition = tmpGrid;
                        myGameStateManager.myGameStates.LogText += "\nレヴィアスは1マス移動した";
                        myGameStateManager.SendAllGameStates();
                        this.canMove = false;
                        this.toDoExplain.text = "行動を確定してください";
                        this.confirmButton.gameObject.SetActive(true);
                        return;
                    }
                }
            }
        }

    }

}
