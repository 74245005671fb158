/*
 * Resolves a Sonar card: each click is tested against grids holding a ship. Clicking one reports
 * whether leviathPosition lies in that ship's sea area, marks the card used and ends the turn
 * through HumanTurnCockpit.PushConfirmButton. Clicks elsewhere are ignored, so the player must
 * pick one of their ships.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SONARCockpit : MonoBehaviour
{
    HumanTurnCockpit myHumanTurnCockpit;
    int mySelectCardID;

    /// <summary>
    /// 各種初期化
    /// </summary>
    /// <param name="HumanTurnCockpitArgu">自クラス呼び出しのため</param>
    /// <param name="selectCardIDArgu">使用した手札の番号</param>
    public void InitController(HumanTurnCockpit HumanTurnCockpitArgu, int selectCardIDArgu)
    {
        myHumanTurnCockpit = HumanTurnCockpitArgu;
        mySelectCardID = selectCardIDArgu;
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // The hit is stored in HumanTurnCockpit's shared collider field, using its camera.
            myHumanTurnCockpit.myCollider2D = Physics2D.OverlapPoint(myHumanTurnCockpit.myCamera.ScreenToWorldPoint(Input.mousePosition));
            if (myHumanTurnCockpit.myCollider2D != null)
            {
                string selectGridName = myHumanTurnCockpit.myCollider2D.name;
                int[] shipPosition = myHumanTurnCockpit.myGameStateManager.myGameStates.shipPosition;
                for (int i = 0; i < shipPosition.Length; i++)
                {
                    if (selectGridName == "SeaGrid" + shipPosition[i])
                    {
                        List<int> list = myHumanTurnCockpit.myGameStateManager.GetSeaAriaList(shipPosition[i]);
                        // The card leaves the hand before the result is logged and the turn ends.
                        myHumanTurnCockpit.myGameStateManager.myGameStates.cardPosition[mySelectCardID] = -1;
                        string message = string.Join(",", list);
                        if (list.Contains(myHumanTurnCockpit.myGameStateManager.myGameStates.leviathPosition))
                        {
                            myHumanTurnCockpit.myGameStateManager.myGameStates.LogText += "\nソナーを使った\n海域[" + message + "]にてソナーに反応在り";
                        }
                        else
                        {
                            myHumanTurnCockpit.myGameStateManager.myGameStates.LogText += "\nソナーを使った\n海域[" + message + "]にソナー反応無し";
                        }
                        // This destroys the HumanTurnCockpit object, and this cockpit with it as
                        // its child.
                        myHumanTurnCockpit.PushConfirmButton();
                    }
                }
            }
        }
    }
}
