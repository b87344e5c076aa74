/*
 * Drives the player's CharacterController each frame from SO_Player settings copied in Start. A
 * sphere check at _groundCheck sets grounding, the axes move the player relative to its facing,
 * Jump sets an upward speed, and gravity builds up in _velocity. Crouch applies a crouched or
 * standing pose through S_Movement every frame. Vitals reads isMoving to speed up thirst, hunger
 * and alcohol changes.
 */
using UnityEngine;

public class PLAYER_Movement : MonoBehaviour
{
    public static PLAYER_Movement instance;

    [Header("Components")]
    [SerializeField] 
    private SO_Player _so_player;
    [SerializeField]
    private Camera _playerCamera;
    [SerializeField] 
    private CharacterController _characterController;
    [SerializeField] 
    private Transform _groundCheck;
    [HideInInspector]
    public bool isMoving = false;

    public bool holdCrouch;
    private bool _isCrouching = false;

    // ----------------------------
    private float _moveSpeed;
    private float _groundCheckDistance;
    private LayerMask _groundMask;
    private float _gravity;
    private float _jumpHeight;
    private Vector3 _velocity;
    private bool _isGrounded;

    private void Awake()
    {
        instance = this;
        _characterController = GetComponent<CharacterController>();
    }

    private void Start()
    {
        _moveSpeed = _so_player.moveSpeed;
        _groundCheckDistance = _so_player.groundCheckDistance;
        _groundMask = _so_player.groundMasks;
        _gravity = _so_player.gravity;
        _jumpHeight = _so_player.jumpHeight;
    }

    void Update()
    {
        Movement();
    }

    private void Movement()
    {
        // Ground Detection
        _isGrounded = Physics.CheckSphere(_groundCheck.position, _groundCheckDistance, _groundMask);
        // Resetting to a small negative speed rather than zero stops fall speed from building up
        // while standing and keeps the controller pressed onto the ground.
        if (_isGrounded && _velocity.y < 0) _velocity.y = -2f;

        float x = Input.GetAxis("Horizontal");
        float z = Input.GetAxis("Vertical");

        // is Moving
        if (x > 0 || x < 0 || z > 0 || z < 0)
        {
            isMoving = true;
        }
        else if (x == 0 || z == 0)
        {
            isMoving = false;
        }

        // Jump
        if (Input.GetButtonDown("Jump") && _isGrounded)
        {
            // From v = sqrt(2gh) with gravity negative: jumpHeight 1 and gravity -9.81 give about
            // 4.43 units per second upward.
            _velocity.y = Mathf.Sqrt(_jumpHeight * -2f * _gravity);
        }

        // Crouching
        Crouch();

        // Movement
        Vector3 move = transform.right * x + transform.forward * z;

        _characterController.Move(move * _moveSpeed * Time.deltaTime);

        // Gravity is added to the speed per second, and the speed is applied per frame in a second
        // Move call after the walk step.
        _velocity.y += _gravity * Time.deltaTime;
        _characterController.Move(_velocity * Time.deltaTime);
    }


    private void Crouch()
    {
        // hold to crouch
        if (holdCrouch)
        {
            if (Input.GetButton("Crouch") && _isGrounded && !_isCrouching)
            {
                _isCrouching = true;
            }
            else if (Input.GetButtonUp("Crouch") && _isGrounded && _isCrouching)
            {
                _isCrouching = false;
            }
        }
        else // press to crouch
        {
            // Toggle mode flips the state on each press, but only while grounded.
            if (Input.GetButtonDown("Crouch") && _isGrounded)
            {
                _isCrouching = !_isCrouching;
            }
        }

        // crouch down
        if (_isCrouching)
        {
            S_Movement.Crouching(_playerCamera, _characterController, ref _moveSpeed, _so_player);
        }
        // crouch up
        else
        {
            S_Movement.Crouching(_playerCamera, _characterController, ref _moveSpeed, _so_player, false);
        }
    }
}
