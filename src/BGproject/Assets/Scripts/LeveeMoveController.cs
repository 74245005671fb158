/*
 * Places a levee card at a slot coded in two digits: the tens digit picks the row, and the ones
 * digit picks a column one unit apart. It then animates the card there through CardMove, keeping
 * its scale.
 */
using System.Collections; 
using System.Collections.Generic;
using UnityEngine;

public class LeveeMoveController : CardMoveController
{
	/***
	* 置き場の番号　10の位が置き場、1の位がその中の順番
	* 11-16: 資材置き場
	* 21-25: 廃棄，31-35: 破損 (同じ場所を使う)
	* 41-42: 建設済み
	* 51-55: 建設する堤防の選択肢
	***/
	public void BankMove(int place, bool faceUp)
    {
        // For example, place 23 gives x -6.4, y -2.9, and place 52 gives x -4.4 (shifted 3 right),
        // y -3.8.
        Vector3 posArgu = new Vector3(-8.4f + (place % 10 - 1) * 1.0f, -2.0f, -1);
        if(place / 10 == 2 || place / 10 == 3)
        {
            posArgu.y = -2.9f;
        }
        else if(place / 10 == 4)
        {
            posArgu.y = -3.8f;
        }
        else if(place / 10 == 5)
        {
            posArgu.x += 3.0f;
            posArgu.y = -3.8f;
        }
        CardMove(posArgu, this.transform.localScale, faceUp);
	}
}
