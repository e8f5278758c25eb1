/*
 * Keyboard flight control. While W is held, each frame pushes the rigidbody forward along its
 * facing with force 10. The arrow keys and Space change an accumulated Euler angle by one degree
 * per frame about x, y and z.
 */
using UnityEngine;

public class PlaneController : MonoBehaviour
{

    /// Fields
    //---------------------------------------------
    [SerializeField]
    private Rigidbody rigidBody;
    private Vector3 rot;
    //--------------------------------------------

    private void Start()
    {
        
    }

    private void Update()
    {

        if(Input.GetKey(KeyCode.W))
        {
            EmitBoost(10.0f);
        }
        if(Input.GetKey(KeyCode.UpArrow))
        {
            // Up changes rot before applying it. Down, Left, Right and Space apply rot first and
            // change it afterwards, so their change shows on the next rotation applied.
            rot.x += 1.0f;
            transform.rotation = Quaternion.Euler(rot);
        }
        if(Input.GetKey(KeyCode.DownArrow))
        {
            transform.rotation = Quaternion.Euler(rot);
            rot.x -= 1.0f;
        }
        if(Input.GetKey(KeyCode.LeftArrow))
        {
            transform.rotation = Quaternion.Euler(rot);
            rot.y += 1.0f;
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            transform.rotation = Quaternion.Euler(rot);
            rot.y -= 1.0f;
        }
        if (Input.GetKey(KeyCode.Space))
        {
            transform.rotation = Quaternion.Euler(rot);
            rot.z += 1.0f;
        }

    }

    void EmitBoost(float power)
    {
        var localForward = transform.TransformDirection(Vector3.forward);
        // Called from Update, so the total push per second grows with frame rate.
        rigidBody.AddForce(localForward * power);
    }
}
