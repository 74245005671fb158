/*
 * Resolves a Scramble card: on init it looks for a ship at port (position 0) and for which of
 * grids 2, 4 and 6 are free. If both exist, a click on a free grid moves that ship there and
 * Departed returns control to HumanTurnCockpit with three extra moves. Otherwise a prompt offers
 * to continue with movement only.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScrambleCockpit : MonoBehaviour
{
    HumanTurnCockpit myHumanTurnCockpit;
    int mySelectCardID;
    [SerializeField] Text myTodoExplain;
    [SerializeField] Button myContinueButton;
    int selectShipID;
    List<int> canDepartGrid;

    /// <summary>
    /// 各種初期化
    /// </summary>
    /// <param name="HumanTurnCockpitArgu">自クラス呼び出しのため</param>
    /// <param name="selectCardIDArgu">使用した手札の番号</param>
    public void InitController(HumanTurnCockpit HumanTurnCockpitArgu, int selectCardIDArgu)
    {
        myHumanTurnCockpit = HumanTurnCockpitArgu;
        mySelectCardID = selectCardIDArgu;
        selectShipID = -1;
        // Fixed departure grids; any already occupied by a ship is removed below.
        canDepartGrid = new List<int> { 2, 4, 6 };
        int[] shipPosition = myHumanTurnCockpit.myGameStateManager.myGameStates.shipPosition;
        for (int i = 0; i < shipPosition.Length; i++)
        {
            // With several ships at port, the highest index wins; e.g. ships at [0,2,5,6] give
            // selectShipID 0 and departure grids {4}.
            if (shipPosition[i] == 0)
            {
                selectShipID = i;
            }
            if (canDepartGrid.Contains(shipPosition[i]))
            {
                canDepartGrid.Remove(shipPosition[i]);
            }
        }
        // In either fallback, Update does nothing useful: with no ship it returns early, and with
        // no grid no click matches.
        if (selectShipID == -1)
        {
            myTodoExplain.text = "港に船がありません\n移動のみ行いますか？";
            myContinueButton.gameObject.SetActive(true);
        }
        else if (canDepartGrid.Count == 0)
        {
            myTodoExplain.text = "出航できる場所がありません\n移動のみ行いますか？";
            myContinueButton.gameObject.SetActive(true);
        }
        else
        {
            myTodoExplain.text = "出航する場所(" + string.Join(",", canDepartGrid) + ")を選んでください";
            myContinueButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Marks the card used, logs and broadcasts it, then ScrambleDparted adds three moves before
    /// this cockpit destroys itself, leaving HumanTurnCockpit to continue the turn.
    /// </summary>
    public void Departed()
    {
        myHumanTurnCockpit.myGameStateManager.myGameStates.cardPosition[mySelectCardID] = -1;

        myHumanTurnCockpit.myGameStateManager.myGameStates.LogText += "\nスクランブルを使った";
        myHumanTurnCockpit.myGameStateManager.SendAllGameStates();
        myHumanTurnCockpit.ScrambleDparted();
        Destroy(this.gameObject);
    }

    private void Update()
    {
        //選べる船がなかったらスキップ
        if (selectShipID == -1)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            myHumanTurnCockpit.myCollider2D = Physics2D.OverlapPoint(myHumanTurnCockpit.myCamera.ScreenToWorldPoint(Input.mousePosition));
            if (myHumanTurnCockpit.myCollider2D != null)
            {
                string selectGridName = myHumanTurnCockpit.myCollider2D.name;
                foreach (int gridID in canDepartGrid)
                {
                    if (selectGridName == "SeaGrid" + gridID)
                    {
                        // Writes into the array inside the game state, so Departed's broadcast
                        // carries the new position.
                        myHumanTurnCockpit.myGameStateManager.myGameStates.shipPosition[selectShipID] = gridID;
                        Departed();
                        return;
                    }
                }
            }
        }
    }
}
