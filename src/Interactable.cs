using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Base for world objects the player can aim at; Awake finds UI and hand objects by name, so those
/// scene names must exist.
/// </summary>
public abstract class Interactable : MonoBehaviour
{
    #region Interaction Information
    // Interaction UI Text - 
    [HideInInspector] public GameObject interactionUI;
    [HideInInspector] public RectTransform interactionUI_Background;

    // Points to the UI Text with the object name
    [HideInInspector] public TMP_Text interactableObjectNameText;    

    // Points to the HandPoint the object that childs this consumeable object
    [HideInInspector] public Transform playerHand;
    [HideInInspector] public Rigidbody rb;
    [HideInInspector] public Animator animator;
    #endregion

    #region Functionality
    // Checks if the object can be held on a free empty hand
    [HideInInspector] public bool canHold;

    // Checks if the interactable object can be consumed
    [HideInInspector] public bool canConsume, isConsuming, isHolding;

    // Object can be bought in the shop only once
    [HideInInspector] public bool isBought, canBuy;

    // Check if the consumable object is empty
    [HideInInspector] public bool isEmpty;

    // The bought price for consumable objects 
    [HideInInspector] public int productCost;

    // The name of the consumable object
    [HideInInspector] public string objectName;
    #endregion

    #region Throw Functionality
    [HideInInspector] public Slider chargeSlider; 

    [HideInInspector] public float chargeLevel, chargeSpeed, maxCharge;

    [HideInInspector] public bool canThrow, isCharging;
    #endregion

    public virtual void Awake()
    {
        // Assign TMP to the ref script
        interactionUI_Background = GameObject.Find("InteractionUI_Background").GetComponent<RectTransform>();
        interactableObjectNameText = GameObject.Find("ObjectNameText").GetComponent<TMP_Text>(); // The name of the object, how that UI text should appear (text mesh pro)
        interactionUI = GameObject.Find("Interaction_UI");
        playerHand = GameObject.Find("HandPoint").transform;
        rb = GetComponent<Rigidbody>();

        // Animator
        animator = GetComponentInParent<Animator>();

        // Throw 
        chargeSlider = GameObject.Find("ChargeLevel_slider").GetComponent<Slider>();
    }

    public virtual void Start()
    {
        // Make ObjectName for interaction UI 
        objectName = "Default Obj Name";

        canHold = true;

        canConsume = false;
        isConsuming = false;
        isHolding = false;

        isBought = false;
        canBuy = false;

        isEmpty = false;

        // Throw 
        chargeLevel = 0;
        // Throw defaults: a charge of 200 per second, capped at 500, which also sets the slider
        // range.
        chargeSpeed = 200;
        maxCharge = 500;

        canThrow = false;
        isCharging = false;

        chargeSlider.maxValue = maxCharge;
    }

    public virtual void Update() {}

    // Consumeable
    public virtual void Throw() {}

    // When you press Lmb, this function starts this this function.
    public virtual void Interact() { }
    public virtual void ObjectAction() { }

    // Interaction info that appears in the middle of the screen toghter with the UI Text
    public virtual void InteractionInfo() 
    {
        // HideInteractionUI has no such null check.
        if (interactionUI != null)
        {
            interactionUI.SetActive(true);

            S_Text.InteractionUI_Text_Bought_Empty(interactableObjectNameText, objectName, isBought, isEmpty);
            S_Text.InteractionUI_BackgroundSize(interactableObjectNameText, interactionUI_Background);
        }        
    }
    public virtual void HideInteractionUI() 
    {
        interactionUI.SetActive(false); 
    }
}
