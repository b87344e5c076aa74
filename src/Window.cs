/*
 * An Openable labelled Window in the interaction UI.
 */
using UnityEngine;

public class Window : Openable
{
    public override void Start()
    {
        base.Start();

        objectName = "Window";
    }
}
