/*
 * Turns mouse movement into first-person look: horizontal input yaws the player body, vertical
 * input pitches this transform, clamped to ±90 degrees so the view cannot flip over. Sensitivity
 * comes from SO_Player in Start.
 */
using UnityEngine;

public class PLAYER_Camera : MonoBehaviour
{
    public static PLAYER_Camera instance;

    [Header("Components")]
    [SerializeField]
    private SO_Player _so_player;
    [SerializeField]
    private Transform _playerBody;

    private float _mouseSensitivity = 25f;
    private float _xRotation = 0f;

    private void Awake()
    {
        instance = this;
        Cursor.lockState = CursorLockMode.Locked;
    }

    private void Start()
    {
        _mouseSensitivity = _so_player.mouseSensitivity;
    }

    void Update()
    {
        Mouselook();
    }

    private void Mouselook()
    {
        float mouseX = Input.GetAxis("Mouse X") * _mouseSensitivity * Time.deltaTime;
        float mouseY = Input.GetAxis("Mouse Y") * _mouseSensitivity * Time.deltaTime;

        _playerBody.Rotate(Vector3.up * mouseX);

        // Subtracted so pushing the mouse up gives a negative x angle, which tilts the view
        // upward.
        _xRotation -= mouseY;
        _xRotation = Mathf.Clamp(_xRotation, -90f, 90f);

        transform.localRotation = Quaternion.Euler(_xRotation, 0f, 0f);
    }
}
