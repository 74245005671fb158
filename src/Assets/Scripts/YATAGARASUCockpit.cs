/*
 * Resolves the Yatagarasu card: the player picks a mine, then moves that same mine up to two steps
 * to adjacent grids that hold no other mine. After the first step the card use is logged and
 * confirm appears, so one step is enough. A second step marks the card used. Confirming marks the
 * card used and ends the turn through HumanTurnCockpit.
 */
using UnityEngine;
using UnityEngine.UI;

public class YATAGARASUCockpit : MonoBehaviour
{
    HumanTurnCockpit myHumanTurnCockpit;
    int mySelectCardID;
    [SerializeField] Text myTodoExplain;
    [SerializeField] Button myConfirmButton;

    /// <summary>
    /// Index into mineTilePosition of the chosen mine, -1 until picked; both steps move that same
    /// mine.
    /// </summary>
    int selectedMineTileID;
    int leftMoveNum;

    /// <summary>
    /// 各種初期化
    /// </summary>
    /// <param name="HumanTurnCockpitArgu">自クラス呼び出しのため</param>
    /// <param name="selectCardIDArgu">使用した手札の番号</param>
    public void InitController(HumanTurnCockpit HumanTurnCockpitArgu, int selectCardIDArgu)
    {
        myHumanTurnCockpit = HumanTurnCockpitArgu;
        mySelectCardID = selectCardIDArgu;
        myConfirmButton.gameObject.SetActive(false);
        selectedMineTileID = -1;
        leftMoveNum = 2;
        bool existMine = false;
        foreach (int j in myHumanTurnCockpit.myGameStateManager.myGameStates.mineTilePosition)
        {
            // Only values 1 to 32 count as a mine on the board.
            if (0 < j && j < 33)
            {
                existMine = true;
            }
        }
        if (existMine)
        {
            myTodoExplain.text = "機雷を選んでください";
        }
        else
        {
            // Nothing here ends the card in this case; HumanTurnCockpit.PushResetButton destroys
            // this cockpit and restores the retained state.
            myTodoExplain.text = "機雷がありません\nやり直してください";
        }
    }

    /// <summary>
    /// Marks the card used even after a single step, then ends the whole turn.
    /// </summary>
    public void PushConfirmButton()
    {
        myHumanTurnCockpit.myGameStateManager.myGameStates.cardPosition[mySelectCardID] = -1;
        myHumanTurnCockpit.PushConfirmButton();
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            myHumanTurnCockpit.myCollider2D = Physics2D.OverlapPoint(myHumanTurnCockpit.myCamera.ScreenToWorldPoint(Input.mousePosition));
            if (myHumanTurnCockpit.myCollider2D != null)
            {
                string selectGridName = myHumanTurnCockpit.myCollider2D.name;
                // The first click selects a mine by grid name; a click on any other grid is
                // ignored.
                if (selectedMineTileID == -1)
                {
                    int[] mineTilePosition = myHumanTurnCockpit.myGameStateManager.myGameStates.mineTilePosition;
                    for (int i = 0; i < mineTilePosition.Length; i++)
                    {
                        if (selectGridName == "SeaGrid" + mineTilePosition[i])
                        {
                            selectedMineTileID = i;
                            myTodoExplain.text = mineTilePosition[selectedMineTileID] + "にある機雷の移動先を指定してください(残" + leftMoveNum + "回)";
                            return;
                        }
                    }
                    return;
                }
                if (leftMoveNum > 0)
                {
                    int[] mineTilePosition = myHumanTurnCockpit.myGameStateManager.myGameStates.mineTilePosition;
                    int[] adjacentSeaGrids = myHumanTurnCockpit.myGameStateManager.GetAdjacentSeaGrids(mineTilePosition[selectedMineTileID]).ToArray();
                    foreach (int i in adjacentSeaGrids)
                    {
                        if (selectGridName == "SeaGrid" + i)
                        {
                            // A destination already holding a mine rejects the click without using
                            // a step.
                            foreach (int j in mineTilePosition)
                            {
                                if (j == i)
                                {
                                    return;
                                }
                            }
                            mineTilePosition[selectedMineTileID] = i;
                            leftMoveNum--;
                            // With 2 steps, the first move leaves 1 and logs use and shows
                            // confirm; the second leaves 0 and marks the card used; further clicks
                            // fail the check above.
                            if (leftMoveNum == 1)
                            {
                                myTodoExplain.text = mineTilePosition[selectedMineTileID] + "にある機雷の移動先を指定してください(残" + leftMoveNum + "回)";
                                myHumanTurnCockpit.myGameStateManager.myGameStates.LogText += "\n艦載ヘリ｢ヤタガラス｣を使った";
                                myConfirmButton.gameObject.SetActive(true);
                            }
                            else if (leftMoveNum == 0)
                            {
                                myHumanTurnCockpit.myGameStateManager.myGameStates.cardPosition[mySelectCardID] = -1;
                                myTodoExplain.text = "行動を確定してください";
                            }
                            myHumanTurnCockpit.myGameStateManager.SendAllGameStates();
                        }
                    }
                }
            }
        }
    }
}
