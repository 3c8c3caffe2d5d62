/*
 * On its first Update, it asks to load build index 1 and deletes the saved NewGame, Score, Time
 * and Grade keys. The load happens only after the frame, so the deletions still run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DeleteData : MonoBehaviour
{
    bool ok;
    void Update()
    {
        SceneManager.LoadScene(1);
        PlayerPrefs.DeleteKey("NewGame");
        PlayerPrefs.DeleteKey("Score");
        PlayerPrefs.DeleteKey("Time");
        PlayerPrefs.DeleteKey("Grade");
    }
}
