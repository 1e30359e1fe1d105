/*
 * Moves the attached Rigidbody each physics step by the device acceleration, scaled by speed and
 * step time.
 */
using UnityEngine;

public class AccelerometerInput : MonoBehaviour
{
    Rigidbody rigid;
    float speed = 5.0f;
    bool isFlat = true;

    // Start is called before the first frame update
    void Start()
    {
        rigid = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        Vector3 tmpMove = new Vector3(Input.acceleration.x * speed * Time.deltaTime, Input.acceleration.y * speed * Time.deltaTime, Input.acceleration.z * speed * Time.deltaTime);

        if(isFlat)
        {
            // Pitching 90 degrees maps device y onto world z, so y 0.5 at speed 5 over a 0.02 s
            // step gives 0.05 forward.
            tmpMove = Quaternion.Euler(90,0, 0) * tmpMove;
        }

        rigid.MovePosition(rigid.position + tmpMove);
    }
}
