/*
 * Hides its own object 0.3 seconds after Start, so the object is shown only briefly each time it
 * starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Transition : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.3f);
        gameObject.SetActive(false);
    }
}
