/*
 * Shows and frees the mouse cursor that PlayerMove hides and locks.
 */
using UnityEngine;

public class cursor : MonoBehaviour
{
    void Start()
    {
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }       
}
