/*
 * Each frame, hides UI while Menu is active or MenuInputs.NotExit is set, and shows it otherwise.
 * Unless NotExit is set, pressing Key opens Menu, frees the cursor and pauses the game with
 * timeScale 0.
 */
using UnityEngine;

public class OpenMenu : MonoBehaviour
{
    public KeyCode Key;
    public GameObject Menu;
    public GameObject UI;
    void Update()
    {
        if (Menu.activeSelf)
        {
            // NotExit lasts only until Menu is active again, which clears it.
            MenuInputs.NotExit = false;
        }
        if (Menu.activeSelf || MenuInputs.NotExit)
        {
            UI.SetActive(false);
        }
        else
        {
            UI.SetActive(true);
        }
        if (Input.GetKeyDown(Key) && !(MenuInputs.NotExit))
        {
            if (!Menu.activeSelf)
            {
                Menu.SetActive(true);
            }
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            Time.timeScale = 0;
        }
    }
}
