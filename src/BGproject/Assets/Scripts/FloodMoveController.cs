/*
 * Grows or shrinks a flood tile's uniform scale to 0.33 when FloodTileMove gets true, or to 0 when
 * it gets false, over 0.8 seconds with a cosine ease. Each call stops the running coroutine and
 * tweens from the current scale, and the scale snaps to the exact target at the end.
 */
using System.Collections; 
using System.Collections.Generic;
using UnityEngine;

public class FloodMoveController : MonoBehaviour
{
	//アニメーション処理用変数
	float term = 0.8f; //アニメーションの総時間
	float processingTime; //アニメーションの経過時間計測用
	Vector3 deltaSca;//変化量
	float moveAmount;//移動割合
	Vector3 previousScale; //開始位置
	Vector3 destinateScale; //目標位置

	IEnumerator TransformUpdate()
    {
        while (processingTime < term)
        {
            processingTime += Time.deltaTime;
            moveAmount = (1f - Mathf.Cos(processingTime / term * Mathf.PI)) / 2f; //緩急の表現。詳細はネット参照
            this.transform.localScale = previousScale + deltaSca * moveAmount; //時間経過に伴って、移動終点に近づく。(現在地 + 移動総距離 ✕ 移動割合）
            yield return null;
        }
        this.transform.localScale = destinateScale; //最終的な位置は目標位置に。
    }
	
	public void FloodTileMove(bool flooded)
    {
        previousScale = this.transform.localScale;//移動の最初のポイント
        if(flooded)
            destinateScale = new Vector3(0.33f,0.33f,0.33f);
        else
            destinateScale = new Vector3(0,0,0);
        // From 0 to 0.33 the delta is 0.33 per axis; at 0.4 s the ease is 0.5, which gives a scale
        // of 0.165.
        deltaSca = destinateScale - previousScale;//移動総距離を算出
        processingTime = 0; //アニメーション経過時間のリセット
        StopAllCoroutines();
        StartCoroutine (TransformUpdate()); // アニメーションを更新して、1フレームづつ移動させる
	}
}
