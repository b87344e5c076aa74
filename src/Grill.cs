using UnityEngine;

public class Grill : Interactable
{
    /// <summary>
    /// Does not call base.Start, so the throw and flag defaults from Interactable are not set.
    /// </summary>
    public override void Start()
    {
        objectName = "Grill"; // Grill info in the middle of the screen
        canHold = false;
        isBought = true;
    }

    public override void InteractionInfo()
    {
        base.InteractionInfo();
    }
}
