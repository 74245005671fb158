/*
 * Handles a card that sends a ship at position 0 out to one of the sea grids 2, 4 or 6.
 * InitController picks the ship and the free destinations and writes the prompt. Update then waits
 * for a click on a matching SeaGrid object. On that click it writes the ship's new position into
 * the game state, consumes the card and shows the confirm button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DepartureCockpit : MonoBehaviour
{
    private HumanTurnCockpit myHumanTurnCockpit;

    private int mySelectCardID;

    [SerializeField]
    private Text myTodoExplain;

    private int selectShipID;

    private List<int> canDepartGrid;

    public void InitController(HumanTurnCockpit HumanTurnCockpitArgu, int selectCardIDArgu)
    {
        myHumanTurnCockpit = HumanTurnCockpitArgu;
        mySelectCardID = selectCardIDArgu;
        // -1 doubles as the stop flag for Update. It stays -1 when no ship sits at position 0, and
        // it is set back to -1 after the move so later clicks are ignored.
        selectShipID = -1;
        canDepartGrid = new List<int>
        {2,4,6};

        int[] temporaryShipPosition = myHumanTurnCockpit.myGameStateManager.myGameStates.shipPosition;
        // If several ships are at position 0, the last index wins, and any ship already on 2, 4 or
        // 6 removes that grid; for example, positions [0,4,9] give ship 0 and grids {2,6}.
        for (int i = 0;i < temporaryShipPosition.Length;i++)
        {
            if (temporaryShipPosition[i] == 0)
            {
                selectShipID = i;
            }

            if (canDepartGrid.Contains(temporaryShipPosition[i]))
            {
                canDepartGrid.Remove(temporaryShipPosition[i]);
            }
        }

        if (selectShipID == -1)
        {
            myTodoExplain.text = "港に船がありません\nやり直してください";
        }
        else if (canDepartGrid.Count == 0)
        {
            myTodoExplain.text = "出航できる場所がありません\nやり直してください";
        }
        else
        {
            myTodoExplain.text = "出航する場所(" + string.Join(",",canDepartGrid) + ")を選んでください";
        }
    }

    private void Update()
    {
        if (selectShipID == -1)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            myHumanTurnCockpit.myCollider2D = Physics2D.OverlapPoint(myHumanTurnCockpit.myCamera.ScreenToWorldPoint(Input.mousePosition));

            if (myHumanTurnCockpit.myCollider2D != null)
            {
                string selectedObjName = myHumanTurnCockpit.myCollider2D.name;

                foreach (int newGrid in canDepartGrid)
                {
                    // Names are compared as text, so a collider named SeaGrid6 matches only while
                    // 6 is still in the list of free grids.
                    if (selectedObjName == "SeaGrid" + newGrid)
                    {
                        myHumanTurnCockpit.myGameStateManager.myGameStates.shipPosition[selectShipID] = newGrid;
                        selectShipID = -1;
                        // The card is consumed only here, after a valid destination; a failed
                        // start leaves cardPosition untouched.
                        myHumanTurnCockpit.myGameStateManager.myGameStates.cardPosition[mySelectCardID] = -1;
                        myHumanTurnCockpit.myGameStateManager.myGameStates.LogText += "\n出航を使った";
                        myHumanTurnCockpit.myGameStateManager.SendAllGameStates();
                        myTodoExplain.text = "行動を確定してください";
                        myHumanTurnCockpit.confirmButton.gameObject.SetActive(true);
                        return;
                    }
                }
            }
        }
    }
}
