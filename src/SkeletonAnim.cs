/*
 * Shows Skeleton for ten seconds when a Player-tagged collider enters this trigger; each entry
 * runs its own timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class SkeletonAnim : MonoBehaviour
{

    public GameObject Skeleton;

    void OnTriggerEnter(Collider other)

    {
        if (other.tag == "Player")
        {
            StartCoroutine(SkeletonAnimation());
        }
    }


    IEnumerator SkeletonAnimation()
    {
        Skeleton.SetActive(true);
        // An earlier entry's timer can hide the skeleton before this one ends.
        yield return new WaitForSeconds(10f);
        Skeleton.SetActive(false);
        yield return null;

    }
}
