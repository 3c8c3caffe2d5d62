/*
 * An interactable that activates each object in Objects in turn, waiting for each to deactivate
 * before showing the next, and sets OpenObject.Busy while doing so. Interact only arms a request,
 * and only when no sequence is running and Busy is clear. Update then starts the sequence once the
 * object at currentIndex is inactive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Queue : MonoBehaviour , IInteractable
{
    public GameObject[] Objects;
    int currentIndex;
    bool ok;
    bool inQueue;

    public void Interact()
    {
        if(!inQueue && !OpenObject.Busy)
            ok = true;
    }

    private void Update()
    {
        if(ok && !Objects[currentIndex].activeSelf)
        {
            StartCoroutine(Wait());
            ok = false;
        }
    }

    private IEnumerator Wait()
    {
        currentIndex = 0;
        while (currentIndex < Objects.Length)
        {
            OpenObject.Busy = true;
            inQueue = true;
            Objects[currentIndex].gameObject.SetActive(true);
            // Polls once per frame; the object itself has to deactivate for the sequence to move
            // on.
            while (Objects[currentIndex].gameObject.activeSelf)
            {
                yield return null;
            }
            currentIndex++;
        }
        currentIndex = 0;
        inQueue = false;
    }
}
