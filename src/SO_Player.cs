/*
 * One asset of settings that the camera, movement, interaction and vitals components each copy
 * into their own fields in Start, so edits after Start do not reach them.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Player/Vitals", fileName = "Vitals.asset")]
public class SO_Player : ScriptableObject
{
    [Header("Camera")]
    [Range(1, 100)]
    public float mouseSensitivity;
    #region Interaction
    [Header("Interaction")]
    public LayerMask interactionMask;
    public float interactionDistance;
    #endregion
    #region Movement
    [Header("Movement")]
    public float moveSpeed;
    public float crouchSpeed;
    [Range(0.1f, 0.5f)]
    public float smoothCrouch;
    public float groundCheckDistance;
    public LayerMask groundMasks;
    /// <summary>
    /// Expected negative: the jump speed is sqrt(jumpHeight × -2 × gravity), which is not a real
    /// number for positive gravity.
    /// </summary>
    public float gravity;
    public float jumpHeight;
    #endregion
    #region Vitals
    [Header("Vitals")]
    public string playerName;
    [Range(1, 24)]
    public float health;
    [Range(0, 24)]
    public float thirst;
    [Range(0, 24)]
    public float food;
    [Range(0, 24)]
    public float urine;
    [Range(0, 24)]
    public float alcohol;
    [Range(0, 24)]
    public float fatigue;
    public int money;
    #endregion
}
