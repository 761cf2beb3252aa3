using UnityEngine;
/// <summary>
/// Slides the object in units per second. There is never vertical movement.
/// </summary>
public class ModularTerrainCloudsControl : MonoBehaviour
{
    [Range(-10, 10)] public float cloudsMoveSpeed_x = 0;
    [Range(-10,10)] public float cloudsMoveSpeed_z = 0;

// Update is called once per frame
    void Update ()
    {   //controls the way the clouds move
        // Local-space translation, so the direction turns with the object.
        gameObject.transform.Translate(cloudsMoveSpeed_x * Time.deltaTime, 0, cloudsMoveSpeed_z * Time.deltaTime);
    }
}
