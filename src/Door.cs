/*
 * An Openable labelled Door in the interaction UI; opening and closing come from Openable.
 */
using UnityEngine;

public class Door : Openable
{
    public override void Start()
    {
        base.Start();

        objectName = "Door";
    }
}
