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
            gameObject.SetActive(false);
            Starting = false;
        }   
    }

    IEnumerator Wait()
    {
        Text.text = "";
        Starting = true;
        yield return new WaitForSeconds(5f);
        Text.text = Message;
        Out = true;
        // Busy is released only after the 5-second wait ends.
        OpenObject.Busy = false;
    }
}
