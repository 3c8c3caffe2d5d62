/*
 * Locks and hides the mouse cursor once, when this object starts.
 */
using UnityEngine;

public class CloseObject : MonoBehaviour
{
    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }
}
