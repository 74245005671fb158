/*
 * Moves a ship icon to its port position for square 0, or otherwise to the given sea square's
 * position, always face up and keeping its scale.
 */
using System.Collections; 
using System.Collections.Generic;
using UnityEngine;

public class ShipMoveController : CardMoveController
{
    [SerializeField]
    MonoBehaviourPunCallbacksLeviathUtilities myLeviathUtilities;//海マスの座標取得用
    [SerializeField]
    Vector3 portPosition;//港にいる時の位置

	public void IconMovetoSeaCoordinate(int seaGrid)
    {
        if(seaGrid == 0) //0は港
            CardMove(portPosition, this.transform.localScale, true);
        else
            CardMove(myLeviathUtilities.GetSeaGridPosition(seaGrid), this.transform.localScale, true);
	}
}
