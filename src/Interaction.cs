/*
 * Each frame casts a ray from the player camera through the mouse position, up to the distance and
 * layers read from SO_Player in Start. When it hits an object whose Interactable is tagged
 * "Interactable Object", the Interaction and Action buttons call Interact and ObjectAction while
 * canInteract is true, and InteractionInfo runs either way. A miss, or a hit on an object with no
 * Interactable, calls HideInteractionUI on the last Interactable held.
 */
using UnityEngine;

public class Interaction : MonoBehaviour
{
    public static Interaction instance;

    #region Interaction
    private Interactable _interactable;
    private float _interactionDistance;
    private LayerMask _interactionMask;
    [HideInInspector]
    public bool canInteract;
    #endregion
    #region Components
    public SO_Player so_player;
    public Camera playerCamera;
    #endregion

    private void Awake()
    {
        instance = this;
        canInteract = true;
        // Raycasting only runs while a reference is held, so this seeds it with any Interactable
        // in the scene; with none, Update never casts.
        _interactable = FindObjectOfType<Interactable>();
    }

    private void Start()
    {
        _interactionDistance = so_player.interactionDistance;
        _interactionMask = so_player.interactionMask;
    }

    private void Update()
    {
        // INTERACTION
        if (_interactable != null)
        {
            InteractionRaycast();
        }
    }

    private void InteractionRaycast()
    {
        if (_interactable != null)
        {
            // raycast for interaction
            Ray ray = playerCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitInfo;
            if (Physics.Raycast(ray, out hitInfo, _interactionDistance, _interactionMask) && hitInfo.collider.GetComponent<Interactable>() != null)
            {
                // take the interactable component from the object
                _interactable = hitInfo.collider.GetComponent<Interactable>();
                if (_interactable.tag == "Interactable Object")
                {
                    // canInteract gates only the button presses; the info display below still
                    // updates.
                    if (canInteract)
                    {
                        if (Input.GetButtonDown("Interaction"))
                        {
                            _interactable.Interact();
                        }
                        if (Input.GetButtonDown("Action"))
                        {
                            _interactable.ObjectAction();
                        }
                    }
                    _interactable.InteractionInfo();
                }
            }
            else // hide UI when not looking at interactable / if there is no interactable
            {
                _interactable.HideInteractionUI();
            }
        }
    }
}
