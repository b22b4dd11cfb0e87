/*
 * Pushes the object along its own forward axis at moveSpeed units per second each physics step.
 */
using UnityEngine;

public class ObstacleAntMovement : MonoBehaviour {

	Rigidbody objectRigidbody;

    public float moveSpeed;
	void Start () {
	    objectRigidbody = GetComponent<Rigidbody>();
    }
	
	void FixedUpdate () {
	    objectRigidbody.MovePosition(transform.position+transform.forward*Time.deltaTime*moveSpeed);
    }
}
