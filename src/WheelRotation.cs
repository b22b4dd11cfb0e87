/*
 * Spins this object about its local z axis at rotationSpeed degrees per second, adding
 * rotateOnButtonClickSpeed while turnRight is set and subtracting it while turnLeft is set.
 */
using UnityEngine;

public class WheelRotation : MonoBehaviour
{
    public float rotationSpeed;
    public float rotateOnButtonClickSpeed;

    void LateUpdate()
    {
        transform.Rotate(Vector3.forward * rotationSpeed * Time.deltaTime);

        if (UIGameControllerScript.turnRight)
        {
            transform.Rotate(Vector3.forward * rotateOnButtonClickSpeed * Time.deltaTime);
        }
        if (UIGameControllerScript.turnLeft)
        {
            transform.Rotate(Vector3.forward * (-rotateOnButtonClickSpeed) * Time.deltaTime);
        }
    }
}
