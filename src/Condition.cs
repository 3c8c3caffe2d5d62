/*
 * An interactable gated on the static Cond flag. Until an OpenObject with check set makes Cond
 * true, interacting shows Message for 3 seconds. After that, interacting activates Action instead.
 * MovementSystem.Start resets Cond to false.
 */
using System.Collections;
using UnityEngine;
using TMPro;
public class Condition : MonoBehaviour, IInteractable
{
    public static bool Cond;
    public TMP_Text textObject;
    public string Message;
    public GameObject Action;
    public void Interact()
    {
        if(Cond == false)
        {
            // The active check stops a second click during the 3 seconds from starting another
            // coroutine.
            if (!textObject.gameObject.activeSelf)
            {
                StartCoroutine(ShowText());
            }
        }
        else
        {
            Action.gameObject.SetActive(true);
        }
    }
    private IEnumerator ShowText()
    {
        textObject.text = Message;
        textObject.gameObject.SetActive(true);
        yield return new WaitForSeconds(3f);
        textObject.gameObject.SetActive(false);
    }
}
