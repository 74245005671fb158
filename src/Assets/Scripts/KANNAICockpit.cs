/*
 * Handles a card that either places a mine with value 0 on a sea grid where a ship is, or shifts a
 * mine already on the board to an adjacent free sea grid. The phase field drives Update: 0 accepts
 * a mine or a ship, 2 accepts only a mine, 1 waits for the chosen mine's destination, and -10
 * ignores input. Each completed action writes into the game state's mine array, consumes the card,
 * sends the state and shows the confirm button.
 */
using UnityEngine;
using UnityEngine.UI;

public class KANNAICockpit : MonoBehaviour
{
    private HumanTurnCockpit myHumanTurnCockpit;

    private int mySelectCardID;

    private int phase;

    [SerializeField]
    private Text myTodoExplain;

    private int selectMineID;

    public void InitController(HumanTurnCockpit HumanTurnCockpitArgu, int selectCardIDArgu)
    {
        myHumanTurnCockpit = HumanTurnCockpitArgu;
        mySelectCardID = selectCardIDArgu;
        phase = 0;
        selectMineID = -1;
        bool existStandbyMine = false;
        bool existMine = false;

        foreach (int temporaryMine in myHumanTurnCockpit.myGameStateManager.myGameStates.mineTilePosition)
        {
            if (temporaryMine == 0)
            {
                existStandbyMine = true;
            }
            
            // Values 1 to 32 count as mines on the board and 0 counts as available for placement;
            // other values, such as -1, count as neither.
            if (0 < temporaryMine && temporaryMine < 33)
            {
                existMine = true;
            }
        }

        // The two flags pick the start phase. With a 0-valued mine present the phase stays 0, with
        // only board mines it becomes 2, and with neither it becomes -10 and the card does
        // nothing.
        if (existStandbyMine & existMine)
        {
            myTodoExplain.text = "超音波機雷を使用する船または機雷を選んでください";
        }
        else if (existStandbyMine)
        {
            myTodoExplain.text = "超音波機雷を使用する船を選んでください";
        }
        else if (existMine)
        {
            myTodoExplain.text = "機雷を選んでください";

            phase = 2;
        }
        else
        {
            myTodoExplain.text = "機雷がありません\nやり直してください";
            phase = -10;
        }
    }

    private void Update()
    {
        if (phase == -10)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            myHumanTurnCockpit.myCollider2D = Physics2D.OverlapPoint(myHumanTurnCockpit.myCamera.ScreenToWorldPoint(Input.mousePosition));
            if (myHumanTurnCockpit.myCollider2D != null)
            {
                string selectedObjName = myHumanTurnCockpit.myCollider2D.name;
                if (phase == 0 || phase == 2)
                {
                    int[] temporaryMineTilePosition = myHumanTurnCockpit.myGameStateManager.myGameStates.mineTilePosition;

                    // A click matches a mine when the collider is named SeaGrid followed by that
                    // mine's value. The first match in index order sets selectMineID and moves to
                    // phase 1.
                    for (int i = 0; i < temporaryMineTilePosition.Length; i++)
                    {
                        if (selectedObjName == "SeaGrid" + temporaryMineTilePosition[i])
                        {
                            selectMineID = i;
                            phase = 1;
                            myTodoExplain.text = temporaryMineTilePosition[selectMineID] + "にある機雷の移動先を指定してください";
                            return;
                        }
                    }

                    // Only phase 0 lets a click on a ship's grid place a mine; in phase 2 a click
                    // that misses every mine is ignored.
                    if (phase == 0)
                    {
                        int[] SeaGridCandidate = myHumanTurnCockpit.myGameStateManager.myGameStates.shipPosition;

                        foreach (int SeaGrid in SeaGridCandidate)
                        {
                            if (selectedObjName == "SeaGrid" + SeaGrid)
                            {
                                // The last entry with value 0 is the one placed; for example, mine
                                // values [5,0,0] place index 2.
                                for (int i = 0; i < temporaryMineTilePosition.Length; i++)
                                {
                                    if (temporaryMineTilePosition[i] == 0)
                                    {
                                        selectMineID = i;
                                    }
                                }

                                temporaryMineTilePosition[selectMineID] = SeaGrid;
                                myHumanTurnCockpit.myGameStateManager.myGameStates.LogText += "\n超音波機雷を使った";
                                myHumanTurnCockpit.myGameStateManager.myGameStates.cardPosition[mySelectCardID] = -1;
                                myHumanTurnCockpit.myGameStateManager.SendAllGameStates();
                                // Setting phase to -10 makes Update ignore further clicks once the
                                // card has been spent.
                                phase = -10;
                                myTodoExplain.text = "行動を確定してください";
                                myHumanTurnCockpit.confirmButton.gameObject.SetActive(true);
                                return;
                            }
                        }
                    }
                }
                else if (phase == 1)
                {
                    int[] temporaryMineTilePosition = myHumanTurnCockpit.myGameStateManager.myGameStates.mineTilePosition;
                    // Candidate destinations are the grids that GetAdjacentSeaGrids returns for
                    // the chosen mine's current value.
                    int[] newPosCanditate = myHumanTurnCockpit.myGameStateManager.GetAdjacentSeaGrids(temporaryMineTilePosition[selectMineID]).ToArray();
                    foreach (int newPos in newPosCanditate)
                    {
                        if (selectedObjName == "SeaGrid" + newPos)
                        {
                            // A destination that already holds any mine ends the handler with no
                            // change, and phase stays 1 so another grid can be clicked.
                            foreach(int eachMineGrid in temporaryMineTilePosition)
                            {
                                if (eachMineGrid == newPos)
                                {
                                    return;
                                }
                            }
                            temporaryMineTilePosition[selectMineID] = newPos;
                            myHumanTurnCockpit.myGameStateManager.myGameStates.LogText += "\n超音波機雷を使った";
                            myHumanTurnCockpit.myGameStateManager.myGameStates.cardPosition[mySelectCardID] = -1;
                            myHumanTurnCockpit.myGameStateManager.SendAllGameStates();
                            phase = -10;
                            myTodoExplain.text = "行動を確定してください";
                            myHumanTurnCockpit.confirmButton.gameObject.SetActive(true);
                            return;
                        }
                    }
                }
            }
        }
    }
}
