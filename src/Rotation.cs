/*
 * Tumbles the object each LateUpdate around an axis whose x, y and z each swing between 0 and
 * their own length, turning rotSpeedAll degrees per second.
 */
using UnityEngine;

public class Rotation : MonoBehaviour
{
    private Transform tr;

    public float rotSpeedAll = 3f;

    [Space(10f)]
    public float rotSpeedX = 0.5f;
    public float rotLengthX = 5f;
    [Space(10f)]
    public float rotSpeedY = 0.5f;
    public float rotLengthY = 7f;
    [Space(10f)]
    public float rotSpeedZ = 0.5f;
    public float rotLengthZ = 9f;

    void Awake()
    {
        tr = transform;
    }

    void LateUpdate()
    {
        float time = Time.time;

        // With the defaults, x goes from 0 to 5 and back every 20 seconds.
        float rotX = Mathf.PingPong(rotSpeedX * time, rotLengthX);
        float rotY = Mathf.PingPong(rotSpeedY * time, rotLengthY);
        float rotZ = Mathf.PingPong(rotSpeedZ * time, rotLengthZ);
        tr.Rotate(new Vector3(rotX, rotY, rotZ), rotSpeedAll * Time.deltaTime);
    }
}
