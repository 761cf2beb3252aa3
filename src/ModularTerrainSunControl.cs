using UnityEngine;

/// <summary>
/// Spins the object in degrees per second.
/// </summary>
public class ModularTerrainSunControl: MonoBehaviour
{
    [Range(-10, 10)] public float sunRotationSpeed_x = 0;
    [Range(-10, 10)] public float sunRotationSpeed_y = 0;

    // Update is called once per frame
    void Update ()
    {   //controls the sun rotation
        // Rotation is about local axes and accumulates every frame.
        gameObject.transform.Rotate(sunRotationSpeed_x * Time.deltaTime, sunRotationSpeed_y * Time.deltaTime, 0);
    }
}
