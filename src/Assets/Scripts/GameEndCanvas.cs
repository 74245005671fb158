/*
 * On any left click, calls GoToGameUI(false) on the assigned room state manager and hides this
 * canvas object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameEndCanvas : MonoBehaviour
{
    [SerializeField]
    private RoomStateManager myRoomStateManager;

    void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            this.myRoomStateManager.GoToGameUI(false);
            this.gameObject.SetActive(false);
        }
    }
}
