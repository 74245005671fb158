/*
 * Eases a mine from its current position and rotation to a target over 0.8 seconds, driven by one
 * coroutine that updates each frame.
 */
using System.Collections; 
using System.Collections.Generic;
using UnityEngine;

public class MineMoveController : MonoBehaviour
{
	//アニメーション処理用変数
	float term = 0.8f; //アニメーションの総時間
	float processingTime; //アニメーションの経過時間計測用
	Vector3 deltaPos;//変化量
	Vector3 deltaAng;//変化量
	float moveAmount;//移動割合
	Vector3 previousPostion; //開始位置
	Vector3 previousEulerAngle; //開始位置
	Vector3 destinatePostion; //目標位置
	Vector3 destinateEulerAngle; //目標位置

	IEnumerator TransformUpdate()
    {
        while (processingTime < term)
        {
            processingTime += Time.deltaTime;
            // Cosine easing: moveAmount is 0 at the start, 0.5 at 0.4 s and 1 at 0.8 s, so the
            // motion starts and ends slowly.
            moveAmount = (1f - Mathf.Cos(processingTime / term * Mathf.PI)) / 2f; //緩急の表現。詳細はネット参照
            this.transform.position = previousPostion + deltaPos * moveAmount; //時間経過に伴って、移動終点に近づく。(現在地 + 移動総距離 ✕ 移動割合）
            this.transform.localEulerAngles = previousEulerAngle + deltaAng * moveAmount;
            yield return null;
        }
        // The last frame can pass term, which puts moveAmount just below 1, so the final pose is
        // set exactly.
        this.transform.position = destinatePostion; //最終的な位置は目標位置に。
        this.transform.localEulerAngles = destinateEulerAngle;
    }

	public void MineMovetoSeaCoordinate(Vector3 position, Vector3 angle)
    {
        previousPostion = this.transform.position;//移動の最初のポイント
        previousEulerAngle = this.transform.localEulerAngles;
        destinatePostion = position; //目標位置を設定
        destinateEulerAngle = angle;
        deltaPos = destinatePostion - previousPostion; //移動総距離を算出
        deltaAng = destinateEulerAngle - previousEulerAngle;
        processingTime = 0; //アニメーション経過時間のリセット
        // A new move cancels one in progress and restarts from wherever the mine is at that
        // moment.
        StopAllCoroutines();
        StartCoroutine (TransformUpdate()); // アニメーションを更新して、1フレームづつ移動させる
	}
}
