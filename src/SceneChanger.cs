/*
 * On its first Update, loads the scene with build index Scene at once. It also shows Trans and
 * starts the same 0.35-second delayed load as ChangeScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneChanger : MonoBehaviour
{
    public int Scene;
    public GameObject Trans;

    void Update()
    {
        SceneManager.LoadScene(Scene);
        Trans.SetActive(true);
        StartCoroutine(LoadAfterDelay());
    }

    IEnumerator LoadAfterDelay()
    {
        yield return new WaitForSeconds(0.35f);
        SceneManager.LoadScene(Scene);
    }
}
