/*
 * Animates a card from its current transform to a target world position, scale and face-up or
 * face-down rotation over 0.8 seconds. CardMove records the start values and totals, stops any
 * running tween and starts TransformUpdate, which eases all three values each frame and calls
 * SpriteChange so the shown sprite follows the Y rotation.
 */
using System.Collections; 
using System.Collections.Generic;
using UnityEngine;

public class CardMoveController : MonoBehaviour
{
    [SerializeField]
    public Sprite front;//テーブル反映用
    [SerializeField]
    Sprite back;
	//アニメーション処理用変数
	float term = 0.8f; //アニメーションの総時間
	float processingTime; //アニメーションの経過時間計測用
	Vector3 deltaPos;//変化量
	Vector3 deltaAng;//変化量
	Vector3 deltaSca;//変化量
	float moveAmount;//移動割合
	Vector3 previousPostion; //開始位置
	Vector3 previousEulerAngle; //開始位置
	Vector3 previousScale; //開始位置
	Vector3 destinatePostion; //目標位置
	Vector3 destinateEulerAngle = new Vector3(0.0f,0.0f,0.0f); //目標位置
	Vector3 destinateScale; //目標位置

	IEnumerator TransformUpdate()
    {
        while (processingTime < term)
        {
            processingTime += Time.deltaTime;
            // Cosine ease from 0 to 1: at 0.4 s the value is (1 - cos(π/2)) / 2 = 0.5, so motion
            // is slowest at both ends.
            moveAmount = (1f - Mathf.Cos(processingTime / term * Mathf.PI)) / 2f; //緩急の表現。詳細はネット参照            
            this.transform.position = previousPostion + deltaPos * moveAmount; //時間経過に伴って、移動終点に近づく。(現在地 + 移動総距離 ✕ 移動割合）
            this.transform.localEulerAngles = previousEulerAngle + deltaAng * moveAmount; //時間経過に伴って、移動終点に近づく。(現在地 + 移動総距離 ✕ 移動割合）
            this.transform.localScale = previousScale + deltaSca * moveAmount; //時間経過に伴って、移動終点に近づく。(現在地 + 移動総距離 ✕ 移動割合）
            SpriteChange();

            yield return null;
        }
        // The last frame usually overshoots term, and past π the cosine rises again so moveAmount
        // drops just below 1; these lines put the card exactly on target.
        this.transform.position = destinatePostion; //最終的な位置は目標位置に。
        this.transform.localEulerAngles = destinateEulerAngle; //最終的な位置は目標位置に。
        this.transform.localScale = destinateScale; //最終的な位置は目標位置に。
        SpriteChange();
    }

    void SpriteChange()    {
        // A turn from 0 to 180 swaps to the back sprite once Y reaches 90, halfway through the
        // tween.
        if(this.transform.localEulerAngles.y < 90){
            this.gameObject.GetComponent<SpriteRenderer>().sprite = front;
        } else {
            this.gameObject.GetComponent<SpriteRenderer>().sprite = back;
        }
    }

	public void CardMove(Vector3 pos, Vector3 sca, bool faceUp)
    {
        previousPostion = this.transform.position;//移動の最初のポイント
        previousEulerAngle = this.transform.localEulerAngles;//移動の最初のポイント
        previousScale = this.transform.localScale;//移動の最初のポイント
        destinatePostion = pos; //目標位置を設定
        destinateScale = sca; //目標位置を設定
        // Only Y is ever set, so X and Z rotation are always tweened to 0.
        if(faceUp)
            destinateEulerAngle.y = 0; //目標位置を設定
        else
            destinateEulerAngle.y = 180; //目標位置を設定

        deltaPos = destinatePostion - previousPostion; //移動総距離を算出
        deltaAng = destinateEulerAngle - previousEulerAngle;//移動総距離を算出
        deltaSca = destinateScale - previousScale;//移動総距離を算出
        
        processingTime = 0; //アニメーション経過時間のリセット
        // A new call cancels the running tween; since the start values come from the current
        // transform, the card continues from wherever it was mid-move.
        StopAllCoroutines();
        StartCoroutine (TransformUpdate()); // アニメーションを更新して、1フレームづつ移動させる
	}
}
