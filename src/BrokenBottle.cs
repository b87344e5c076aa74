/*
 * Marker for broken-bottle shards; IBrokenBottle lets the base class retire them after a delay.
 */
using UnityEngine;

public class BrokenBottle : MoveObjectsToTrashBin, IBrokenBottle
{
    public void I_BrokenBottle() { } // I_BrokenBottle Interface
}
