/*
 * Spins the pipe about its local z axis each physics step while the static turnRight or turnLeft
 * flags of UIGameControllerScript are set, at rotationSpeed degrees per second.
 */
using UnityEngine;

public class PipeMovement : MonoBehaviour {

    public float rotationSpeed;
    
    Rigidbody pipeRigidbody;

    bool rightBtnClick = false;

    bool leftBtnClick = false;
    
	void Start () {
        pipeRigidbody = gameObject.GetComponent<Rigidbody>();
    }
	
	void FixedUpdate () {
	   
        if( UIGameControllerScript.turnRight)
         {
             // Right turns use the negated speed so the two flags rotate in opposite directions,
             // and if both are set in one step they cancel out.
             transform.Rotate(Vector3.forward * -rotationSpeed * Time.deltaTime);
         }

         if (UIGameControllerScript.turnLeft)
         {
             transform.Rotate(Vector3.forward * rotationSpeed * Time.deltaTime);
         }

    }

    // Click right button
    public void RightBtnPressed()
    {
        rightBtnClick = true;
    }

    public void RightBtnReleased()
    {
        rightBtnClick = false;
    }

    // Click left button
    public void LeftBtnPressed()
    {
        leftBtnClick = true;
    }

    public void LeftBtnReleased()
    {
        leftBtnClick = false;
    }

}//class
