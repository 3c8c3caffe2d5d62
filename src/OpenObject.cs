/*
 * An interactable that opens Object. When ifNotReady is set and ButtonSelection.Ct is below
 * MinValue, it opens OtherObject instead. With check set, it also makes Condition.Cond true.
 * Nothing opens while Object is active or the static Busy flag is set. The dialogue and
 * code-inspector scripts clear Busy when they finish.
 */
using UnityEngine;

public class OpenObject : MonoBehaviour, IInteractable
{
    public GameObject Object;
    public bool check;
    /// <summary>
    /// Shared by every OpenObject and by Queue, so one busy object blocks all of them.
    /// </summary>
    public static bool Busy;
    public bool ifNotReady;
    public GameObject OtherObject;
    public int MinValue;
    public void Interact()
    {
        if(!Object.activeSelf && !Busy)
        {
            Busy = true;
            if (ifNotReady == false)
            {
                if (check)
                {
                    Condition.Cond = check;
                }
                Object.SetActive(true);
            }
            if(ifNotReady == true)
            {
                if (check)
                {
                    Condition.Cond = check;
                }
                // For example, with MinValue 3, a Ct of 2 opens OtherObject and a Ct of 3 opens
                // Object.
                if (ButtonSelection.Ct < MinValue)
                {
                    OtherObject.SetActive(true);
                }
                else
                {
                    Object.SetActive(true);
                }
            }
        }
    }
}
