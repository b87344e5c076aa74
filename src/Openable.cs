using UnityEngine;

/// <summary>
/// Base for doors and windows; Interact toggles the "isOpen" animator bool only when canOpen is set
/// in the inspector.
/// </summary>
public abstract class Openable : Interactable
{
    [HideInInspector] public bool isOpen = false;

    public bool canOpen;

    public override void Awake()
    {
        base.Awake();
    }

    public override void Start()
    {
        base.Start();

        // The door can't be bought and is always bought and is not consumable or holdable
        canBuy = false;
        canConsume = false;
        canHold = false;
        isBought = true;
    }

    // Opening the door functionality
    public override void Interact()
    {
        if (canOpen)
        {
            isOpen = !isOpen;
            animator.SetBool("isOpen", isOpen);
        }
    }
    public override void InteractionInfo()
    {
        base.InteractionInfo();
    }
}
