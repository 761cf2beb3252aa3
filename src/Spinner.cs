/*
 * Rotates the object every frame at Spin Euler degrees per second.
 */
using UnityEngine;

public class Spinner : MonoBehaviour
{
    public Vector3 Spin;

    void Start()
    {
        
    }

    void Update()
    {
        transform.Rotate(Spin * Time.deltaTime);
    }
}
