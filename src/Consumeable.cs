using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base for anything the player can buy, hold, throw and consume; amountToConsume drains at 5 units
/// per second while consuming.
/// </summary>
public abstract class Consumeable : Interactable
{
    // This keeps track of how much drink, or food, that is left inside the object that can be consumed. When all food/drink is consumed with 5x when pressing Lmb.
    [HideInInspector] public float amountToConsume;

    //-------------> Start of LMB functionality - Consume only.
    // Add function from the Interactable script to the Consumeable, so we start the interaction when pressing Lmb if a consumeable object (drink, food etc.) is inside the interaction trigger volume.
    public override void Interact()
    {
        // Checks if the object can be consumed and is not empty.
        if (canConsume && !isEmpty)
        {
            //When pressing Lmb -> Consume the drink.
            StartCoroutine(StartConsumeAnimation());
        }
        // Checks if the object is NOT bought and gives the player the option to buy it
        else if (!isBought)
        {
            // Reached only when the item cannot be consumed or is empty, and is not yet bought.
            BuyProduct();
        }
    }
    //<------------- End of LMB functionality

    //-------------> Start of RMB functionality - Hold and Throw.
    // Add function from the Interactible script to the Consumeable, so the RMB functionality is possible.
    public override void ObjectAction()
    {
        // Only make the ObjectAction possible if we buy the object, meaning it's no longer in the shop.
        if (isBought)
        {
            // If we dont hold the object, and can hold one, and press RMB -> Move Object to an empty hand/parent.
            // Because 'isBought', this is only possible if we carry a bag, and not inside the shop.
            if (!isHolding && canHold)
            {
                Hold();
            }
            // If we hold something and press RMB -> throw the object to the ground, where we are currently looking/aiming. 
            else
            {
                // Clearing canHold first makes the following check always true, so any second
                // right-click throws.
                canHold = false;

                if (!canHold)
                {
                    Release_Throw(); // Throw function
                }
            }
        }
    }

    // Overriding the throw function, standard throw objects script, is located in the Consumeable script -  S_Consumeable
    public override void Throw()
    {
        // Holding the button raises the charge by chargeSpeed per second up to maxCharge;
        // releasing it resets the charge and hides the slider.
        if (Input.GetButton("Alt Action"))
        {
            if (isHolding && !isConsuming)
            {
                chargeSlider.value = chargeLevel;

                isCharging = true;

                chargeSlider.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 25);

                if (isCharging)
                {
                    // Example: at 200 per second, the default 500 maximum is reached after 2.5
                    // seconds.
                    chargeLevel = chargeLevel >= maxCharge ? maxCharge : chargeLevel + Time.deltaTime * chargeSpeed;
                }
            }
        }
        else
        {
            isCharging = false;

            chargeLevel = 0;

            chargeSlider.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
        }
    }
    /// <summary>
    /// The Food move overrides the drink offset; only the vertical offset differs.
    /// </summary>
    private void Hold() // RMB (also throw) & Release/Throw
    {
        // When the trigger volume detects a consumeable object, you can press 'RMB' to pick the object up/hold it - Offset for bottle looks fine    
        S_Transform.MoveToParent(gameObject.transform, playerHand.transform, -0.15f, 0.25f, 0.5f, rb);

        if (this is Food)
        {
            // When we pick an object up, make it a child under the playerhand (empty game object)
            S_Transform.MoveToParent(gameObject.transform, playerHand.transform, -0.15f, 0.35f, 0.5f, rb);
        }

        // When the consumeable has a parent - we can then aim consume by pressing Lmb.
        if (gameObject.transform.parent == playerHand.transform) // If hand/player has child 
        {
            canConsume = true;
            isHolding = true;
        }
    }
    /// <summary>
    /// The throw force is the current charge level, so a quick tap throws with almost no force.
    /// </summary>
    private void Release_Throw()
    {
        // When we hold the consumeable object, we can then release it (throw away)
        S_Transform.RemoveFromParentAndThrowObject(gameObject.transform, playerHand.transform, rb, chargeLevel);

        canHold = true;
        isHolding = false;

        canConsume = false;

        isCharging = false;

        chargeLevel = 0;

        chargeSlider.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
    }
    //<------------- End of RMB functionality



    // Buy the object - Inside the shop.
    private void BuyProduct()
    {
        // Not enough money leaves the item unbought and plays no sound.
        if (Vitals._money < productCost)
        {
            return;
        }

        SFX_Storage.cashRegisterSFX();

        isBought = true;
        canBuy = false;
        // This static flag is shared by all products; the clock and shop use it to count respawn
        // days.
        Shop.productIsBought = true;
        Vitals.instance.SpendMoney(productCost);
    }

    // Activate a 'consume animation' state, IF we are holding the object, and it's actively consuming.
    private IEnumerator StartConsumeAnimation()
    {
        // Interaction stays disabled until StopConsumeAnimation turns it back on.
        Interaction.instance.canInteract = false;

        // Move object to the player, in player hand, and adjust it's position.
        // Make it a child under the playerhand (empty game object)
        S_Transform.MoveToParent(gameObject.transform, playerHand.transform, -0.15f, -0.2f, 0.25f, rb);

        // Get the animator of the player, which holds the consume animation.
        animator = GetComponentInParent<Animator>();
        // Set the isConsuming parameter -> consume the drink.
        animator.SetBool("isConsuming", true);

        isConsuming = true;

        if (this is Drink)
        {
            SFX_Storage.drinkSFX();
        }

        yield return null;
    }
    /// <summary>
    /// Called once amountToConsume reaches zero; food and drugs are disabled, and drinks stay in
    /// the world marked empty.
    /// </summary>
    public IEnumerator StopConsumeAnimation()
    {
        // Play the consume SFX
        if (this is IAlcohol)
        {
            SFX_Storage.burpSFX();
        }

        // Go back to Idle state
        animator.SetBool("isConsuming", false);

        // Transform reset
        canConsume = false;
        isHolding = false;

        // Set the drink parent to none/nothing
        S_Transform.RemoveFromParent(gameObject.transform);

        Interaction.instance.canInteract = true;

        // Food and drugs are moved to the trash bin when consumed.
        if (this is Food || this is Drug)
        {
            S_Transform.MoveObjectToTrashBin(gameObject.transform, 0, 0, 0);
        }
        else
        {
            // After the drink animation is done - mark the object as empty
            isEmpty = true;

            // If the object is empty, release it from the parent.
            if (isEmpty)
            {
                // Restores gravity and free rotation so the empty bottle falls.
                S_Transform.RemoveFromParent(gameObject.transform, rb);
            }
        }

        SFX_Storage.StopAudioSourceLoop();
        yield return null;
    }
}
