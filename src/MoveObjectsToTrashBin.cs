/*
 * IBrokenBottle objects count down five seconds, then are parked, deactivated, at the origin of
 * the Trash Bin.
 */
using UnityEngine;

public abstract class MoveObjectsToTrashBin : MonoBehaviour
{
    private float timeToMove = 5;

    private void Update()
    {
        if (this is IBrokenBottle)
        {
            timeToMove -= Time.deltaTime;

            if (timeToMove < 0)
            {
                S_Transform.MoveObjectToTrashBin(transform, 0, 0, 0);
            }
        }
    }
}
