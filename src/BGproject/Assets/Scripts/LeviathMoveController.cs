/*
 * Sends the leviathan card face up to a sea square's position when it is shown and placed.
 * Otherwise it goes to one fixed hidden position, face up only if shown.
 */
using System.Collections; 
using System.Collections.Generic;
using UnityEngine;

public class LeviathMoveController : CardMoveController
{
    [SerializeField]
    MonoBehaviourPunCallbacksLeviathUtilities myLeviathUtilities;//海マスの座標取得用
    [SerializeField]
    Vector3 hidePosition;//未配置・非表示の時の位置(居場所を漏らさないよう常に同じ)

	public void LeviathMovetoSeaCoordinate(int seaGrid, bool shown)
    {
        if(shown && seaGrid > 0) //0は未配置
            CardMove(myLeviathUtilities.GetSeaGridPosition(seaGrid), this.transform.localScale, true);
        else
            CardMove(hidePosition, this.transform.localScale, shown);
	}
}
