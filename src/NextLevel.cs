/*
 * An interactable that loads the scene with build index Scene when used.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NextLevel : MonoBehaviour, IInteractable
{
    public int Scene;
    public void Interact()
    {
        SceneManager.LoadScene(Scene);
    }
}
