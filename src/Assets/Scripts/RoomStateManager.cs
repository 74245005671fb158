using Photon.Pun;
using UnityEngine;

public class RoomStateManager : MonoBehaviourPunCallbacks
{
    [SerializeField]
    private GameObject myRoomUI;

    [SerializeField]
    private GameObject myGameUI;

    [SerializeField]
    private GameStateManager myGameStateManager;

    // ルームの設定
    [SerializeField]
    private int addMineNum;

    [SerializeField]
    private int addFloodNum;

    [SerializeField]
    private int leviathPlayer;

    // ゲーム開始ボタン：全員をゲーム画面へ送り、ゲームを初期化する
    public void PushGameStartButton()
    {
        base.photonView.RPC("GoToGameUI", RpcTarget.All, true);
        this.myGameStateManager.InitgGameState(this.addMineNum, this.addFloodNum, this.leviathPlayer);
    }

    // trueでゲーム画面、falseでルーム画面
    [PunRPC]
    public void GoToGameUI(bool gameUIArgu)
    {
        this.myRoomUI.SetActive(!gameUIArgu);
        this.myGameUI.SetActive(gameUIArgu);
    }
}
