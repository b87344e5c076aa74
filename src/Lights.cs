/*
 * Cycles two lights forever in 5-second steps: both on, only light1, only light0, both off, for a
 * 20-second loop. The coroutine starts in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Lights : MonoBehaviour
{
    public GameObject light0;
    public GameObject light1;

    /// <summary>
    /// Static, so every Lights instance shares one wait object instead of allocating one per step.
    /// </summary>
    private static WaitForSeconds delay = new WaitForSeconds(5f);
    

    private void Awake()
    {
        StartCoroutine(CycleLights());
    }

    IEnumerator CycleLights()
    {
        while(true)
        {
            light0.SetActive(true);
            light1.SetActive(true);
            yield return delay;
            light0.SetActive(false);
            light1.SetActive(true);
            yield return delay;
            light0.SetActive(true);
            light1.SetActive(false);
            yield return delay;
            light0.SetActive(false);
            light1.SetActive(false);
            yield return delay;
        }
    }
}
