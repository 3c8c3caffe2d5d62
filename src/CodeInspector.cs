using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class CodeInspector : MonoBehaviour
{
    bool Starting;
    bool Out;
    public TMP_Text Text;
    public string Message;
    private void Update()
    {
        // Starting stops a second Wait from being queued each frame; Space clears it so the next
        // activation waits again.
        if(!Starting)
            StartCoroutine(Wait());
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Closing stops Wait, so Busy is released here if Wait has not released it yet.
            if (!Out)
                OpenObject.Busy = false;
            gameObject.SetActive(false);
            Starting = false;
            Out = false;
        }   
    }

    IEnumerator Wait()
    {
        Text.text = "";
        Starting = true;
        yield return new WaitForSeconds(5f);
        Text.text = Message;
        Out = true;
        // Busy is released once the 5-second wait ends, or by Space before that.
        OpenObject.Busy = false;
    }
}
