/*
 * Sets the crouched or standing pose for the camera and CharacterController. The crouched overload
 * eases camera height toward 1, capsule center toward 0.5 and height toward 1 with SmoothDamp over
 * smoothCrouch seconds; the standing overload snaps them to 2.5, 1 and 2 at once. Each also sets the
 * caller's move speed to crouchSpeed or moveSpeed.
 */
using UnityEngine;

public static class S_Movement
{
    // SmoothDamp velocities, one for each eased value, kept from frame to frame.
    private static float _camVelocity, _centerVelocity, _heightVelocity;

    public static void Crouching(Camera playerCam, CharacterController characterController, ref float moveSpeed, SO_Player so_player)
    {
        float smoothTime = so_player.smoothCrouch;

        // Camera | Center | Height
        float playerCamValue = Mathf.SmoothDamp(playerCam.transform.localPosition.y, 1, ref _camVelocity, smoothTime);
        float characterControllerCenterValue = Mathf.SmoothDamp(characterController.center.y, 0.5f, ref _centerVelocity, smoothTime);
        float characterControllerHeightValue = Mathf.SmoothDamp(characterController.height, 1, ref _heightVelocity, smoothTime);

        playerCam.transform.localPosition = new Vector3(0, playerCamValue, 0);
        characterController.center = new Vector3(0, characterControllerCenterValue, 0);
        characterController.height = characterControllerHeightValue;

        moveSpeed = so_player.crouchSpeed;
    }

    /// <summary>
    /// The bool argument only selects this overload; its value is never read.
    /// </summary>
    public static void Crouching(Camera playerCam, CharacterController characterController, ref float moveSpeed, SO_Player so_player, bool empty)
    {
        // Camera
        playerCam.transform.localPosition = new Vector3(0, 2.5f, 0);
        characterController.center = new Vector3(0, 1, 0);
        characterController.height = 2;

        moveSpeed = so_player.moveSpeed;
    }
}
