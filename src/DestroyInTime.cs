/*
 * Destroys its own GameObject once timeToDestroy seconds have passed after the component starts.
 */
using System;
using System.Collections;
using UnityEngine;

public class DestroyInTime : MonoBehaviour
{
    public float timeToDestroy;

    private IEnumerator Start()
    {
        yield return new WaitForSeconds(timeToDestroy);
        UnityEngine.Object.Destroy(base.gameObject);
        yield break;
    }
}
