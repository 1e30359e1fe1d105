/*
 * Keeps a moving body from passing through colliders: in each physics step it casts from where
 * the rigidbody was to where it is now, and when a collider lies between, it puts the body back
 * just short of the hit point, so that it stays outside the collider.
 */
using UnityEngine;

public class DonotGoThroughThings : MonoBehaviour
{
    private Rigidbody myRigidbody;
    private Vector3 previousPosition;

    void Start()
    {
        myRigidbody = GetComponent<Rigidbody>();
        previousPosition = myRigidbody.position;
    }

    void FixedUpdate()
    {
        Vector3 movement = myRigidbody.position - previousPosition;
        RaycastHit hitInfo;
        if (movement.magnitude > 0 && Physics.Raycast(previousPosition, movement, out hitInfo, movement.magnitude))
        {
            myRigidbody.position = hitInfo.point - movement.normalized * 0.001f;
        }
        previousPosition = myRigidbody.position;
    }
}
