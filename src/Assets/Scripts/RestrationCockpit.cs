/*
 * Handles a card that restores one levee tile and then hands off to a LeveeCockpit for a build.
 * InitController lists the tiles with values 21 to 35 whose landFlooded entry is false. If there
 * are none, it shows a continue button that goes straight to the build. A click on a listed
 * LeveeTile rewrites the values, sends the state and opens the LeveeCockpit as a child of this
 * object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RestrationCockpit : MonoBehaviour
{
    private HumanTurnCockpit myHumanTurnCockpit;
    private int mySelectCardID;

    [SerializeField]
    private GameObject myLeveeCockpit;

    [SerializeField]
    private Button myContinueButton;

    private int[] myLeveeTilePos;

    private List<int> canSelectleveeID;

    private bool canSelect;

    public void InitController(HumanTurnCockpit HumanTurnCockpitArgu, int selectCardIDArgu)
    {
        myHumanTurnCockpit = HumanTurnCockpitArgu;
        mySelectCardID = selectCardIDArgu;
        myLeveeTilePos = myHumanTurnCockpit.myGameStateManager.myGameStates.LeveeTilePosition;

        canSelectleveeID = new List<int>();
        for (int i = 0; i < myLeveeTilePos.Length; i++)
        {
            if (20 < myLeveeTilePos[i] && myLeveeTilePos[i] < 36 && myHumanTurnCockpit.myGameStateManager.myGameStates.landFlooded[i] == false)
            {
                canSelectleveeID.Add(i);
            }
        }

        if (canSelectleveeID.Count > 0)
        {
            myHumanTurnCockpit.toDoExplain.text = "復旧する堤防を選んでください";
            canSelect = true;
            myContinueButton.gameObject.SetActive(false);
        }
        else
        {
            myHumanTurnCockpit.toDoExplain.text = "復旧できる堤防がありません\n堤防建設のみ行いますか？";
            canSelect = false;
            myContinueButton.gameObject.SetActive(true);
        }
    }

    public void ContinueToBuildLevee()
    {
        // The LeveeCockpit is given the same turn cockpit and card index, so it consumes this
        // card.
        GameObject myLeveeCockpitCanvas = Instantiate(myLeveeCockpit);
        myLeveeCockpitCanvas.GetComponent<LeveeCockpit>().InitController(myHumanTurnCockpit, mySelectCardID);
        // The parent must be this object before any click reaches buildLevee, because buildLevee
        // checks its parent for RestrationCockpit to choose the log text.
        myLeveeCockpitCanvas.transform.parent = gameObject.transform;
        myContinueButton.gameObject.SetActive(false);
    }

    private void Update()
    {
        if (canSelect == false)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            myHumanTurnCockpit.myCollider2D = Physics2D.OverlapPoint(myHumanTurnCockpit.myCamera.ScreenToWorldPoint(Input.mousePosition));
            if (myHumanTurnCockpit.myCollider2D != null)
            {
                string selectedObjName = myHumanTurnCockpit.myCollider2D.name;
                foreach (int leveeID in canSelectleveeID)
                {
                    if (selectedObjName == "LeveeTile" + leveeID)
                    {
                        // The chosen tile and every tile from 11 to 15 become 16; for example,
                        // [12,25,40] with tile 1 clicked becomes [16,16,40]. LeveeCockpit later
                        // turns each 16 back to 10.
                        myLeveeTilePos[leveeID] = 16;
                        for (int i = 0; i < myLeveeTilePos.Length; i++)
                        {
                            if (10 < myLeveeTilePos[i] && myLeveeTilePos[i] < 16)
                            {
                                myLeveeTilePos[i] = 16;
                            }
                        }
                        myHumanTurnCockpit.myGameStateManager.SendAllGameStates();
                        // canSelect false ends this component's click handling and leaves input to
                        // the child cockpit.
                        canSelect = false;
                        ContinueToBuildLevee();
                    }
                }
            }
        }
    }
}
