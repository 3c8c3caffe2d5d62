/*
 * Change shows Trans and starts a coroutine that loads the scene with build index Scene 0.35
 * seconds later, which leaves that time for Trans to show.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour
{
    public int Scene;
    public GameObject Trans;
    bool ok;
    public void Change()
    {
        Trans.SetActive(true);
        StartCoroutine(LoadAfterDelay());
    }

    IEnumerator LoadAfterDelay()
    {
        yield return new WaitForSeconds(0.35f);
        SceneManager.LoadScene(Scene);
    }
}
