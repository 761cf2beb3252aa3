// Stand-in for the ExtendedFlycam fly-camera script: while enabled, moves its object along its own
// axes by the "Horizontal" and "Vertical" input axes.
using UnityEngine;

public class ExtendedFlycam : MonoBehaviour
{
    const float speed = 10;

    void Update()
    {
        transform.Translate(Input.GetAxis("Horizontal") * speed * Time.deltaTime, 0, Input.GetAxis("Vertical") * speed * Time.deltaTime);
    }
}
