/*
 * Hides its GameObject three seconds after Start, using a coroutine that waits and then
 * deactivates it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeController : MonoBehaviour
{
    int timeToDestroy;
    void Start()
    {
        timeToDestroy = 3;
        StartCoroutine(goingToDestroy());
    }

    // Update is called once per frame
    void Update()
    {

    }
    IEnumerator goingToDestroy()
    {
        yield return new WaitForSeconds(timeToDestroy);
        // Deactivates rather than destroys; Start does not rerun if re-enabled.
        this.gameObject.SetActive(false);
    }
}
