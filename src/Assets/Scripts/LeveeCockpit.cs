/*
 * Lets the player build one levee tile chosen from those with values 10 to 16, with an optional
 * swap against a tile at 41 or 42. InitController marks each buildable tile through BankMove and
 * sets selectedLeveeID, which then serves as Update's mode. In that mode -1 ignores clicks and 10
 * waits for a buildable tile. Any other value holds the chosen tile's index while the player picks
 * the tile to swap out. buildLevee writes the result, consumes the card and calls the turn
 * cockpit's confirm.
 */
using UnityEngine;
using System.Linq;

public class LeveeCockpit : MonoBehaviour
{
    private HumanTurnCockpit myHumanTurnCockpit;

    private int mySelectCardID;

    private int[] myLeveeTilePos;

    private int selectedLeveeID;

    public void InitController(HumanTurnCockpit HumanTurnCockpitArgu, int selectCardIDArgu)
    {
        myHumanTurnCockpit = HumanTurnCockpitArgu;
        mySelectCardID = selectCardIDArgu;
        myLeveeTilePos = myHumanTurnCockpit.myGameStateManager.myGameStates.LeveeTilePosition;
        LeveeMoveController[] myLeveeTiles = myHumanTurnCockpit.myGameStateManager.myLeveeTile;

        bool ok = false;

        // Each tile with a value from 10 to 16 inclusive is marked; if none exist, selectedLeveeID
        // becomes -1 and the card does nothing.
        for (int i = 0; i < myLeveeTilePos.Length; i++)
        {
            if (10 <= myLeveeTilePos[i] && myLeveeTilePos[i] <= 16)
            {
                myLeveeTiles[i].BankMove(i + 51, true);
                ok = true;
            }
        }
        
        if (ok)
        {
            selectedLeveeID = 10;
            myHumanTurnCockpit.toDoExplain.text = "建設する堤防を選んでください\nこの行動はやり直せません";
        }
        else
        {
            selectedLeveeID = -1;
            myHumanTurnCockpit.toDoExplain.text = "建設できる堤防がありません\nやり直してください";
        }
    }

    private void Update()
    {
        if(selectedLeveeID == -1)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            myHumanTurnCockpit.myCollider2D = Physics2D.OverlapPoint(myHumanTurnCockpit.myCamera.ScreenToWorldPoint(Input.mousePosition));
            if (myHumanTurnCockpit.myCollider2D != null)
            {
                string selectedObjName = myHumanTurnCockpit.myCollider2D.name;
                for (int i = 0; i < myLeveeTilePos.Length; i++)
                {
                    if (selectedObjName == "LeveeTile" + i)
                    {
                        if (selectedLeveeID == 10)  // 手持ちの資材を建設
                        {
                            if (10 <= myLeveeTilePos[i] && myLeveeTilePos[i] <= 16)
                            {
                                // A swap step is needed only when both 41 and 42 are present;
                                // otherwise the chosen tile is built at once.
                                if (myLeveeTilePos.Contains(41) && myLeveeTilePos.Contains(42))
                                {
                                    // selectedLeveeID now holds an index rather than 10, so the
                                    // next click goes to the swap branch below.
                                    selectedLeveeID = i;
                                    myHumanTurnCockpit.toDoExplain.text = "入れ替える堤防を選んでください\nこの行動はやり直せません";
                                }
                                else
                                {
                                    selectedLeveeID = i;
                                    buildLevee();
                                }
                            }
                        }
                        else    // すでに建設してあるものと入れ替えるかを選択
                        {
                            if (myLeveeTilePos[i] == 41 || myLeveeTilePos[i] == 42)
                            {
                                // The tile swapped out gets value 10, and buildLevee then gives
                                // the chosen tile 40.
                                myLeveeTilePos[i] = 10;
                                buildLevee();
                            }
                        }
                    }
                }
            }
        }
    }

    private void buildLevee()
    {
        myLeveeTilePos[selectedLeveeID] = 40;
        // After the chosen tile gets 40, every tile at 16 is set to 10. RestrationCockpit sets
        // tiles to 16 before it opens this cockpit, so this step settles them after the build.
        for(int i = 0; i < myLeveeTilePos.Length; i++)
        {
            if (myLeveeTilePos[i] == 16)
            {
                myHumanTurnCockpit.myGameStateManager.myGameStates.LeveeTilePosition[i] = 10;
            }
        }
        // The log line depends on whether the parent object carries a RestrationCockpit, so the
        // same builder serves both the levee card and the restore path.
        if(gameObject.transform.parent.gameObject.GetComponent<RestrationCockpit>() == null)
        {
            myHumanTurnCockpit.myGameStateManager.myGameStates.LogText += "\n堤防建設を使った";
        }
        else
        {
            myHumanTurnCockpit.myGameStateManager.myGameStates.LogText += "\n復旧ドローンを使った";
        }
        myHumanTurnCockpit.myGameStateManager.myGameStates.cardPosition[mySelectCardID] = -1;
        myHumanTurnCockpit.PushConfirmButton();
        // -1 stops Update once the build is done.
        selectedLeveeID = -1;
    }
}
