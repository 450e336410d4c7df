/*
 * Each frame, turns this wheel mesh to its WheelCollider's rotation plus steer angle, and spins it
 * by 6 degrees per second per rpm (360 / 60).
 */
using UnityEngine;

public class WheelAlignment : MonoBehaviour
{
    public float rotationValue;
    public WheelCollider correspondingCollider;
    private RaycastHit hit;
    private Vector3 wheelPos;
    public float tresHold = 0.55f;

    void Update()
    {
        transform.rotation = correspondingCollider.transform.rotation * Quaternion.Euler(rotationValue, correspondingCollider.steerAngle, 0);
        rotationValue += correspondingCollider.rpm * 6 * Time.deltaTime;
    }

}
