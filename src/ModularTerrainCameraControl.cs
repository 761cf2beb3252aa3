using UnityEngine;
/// <summary>
/// Moves the object at a fixed rate in units per second.
/// </summary>
public class ModularTerrainCameraControl : MonoBehaviour
{
    [Range(-100f,100)]public float cameraMoveSpeed_x = 0;
    [Range(-100f,100)]public float cameraMoveSpeed_y = 0;
    [Range(-100f,100)]public float cameraMoveSpeed_z = 0;

	// Update is called once per frame
	void Update ()
    {   //controls where the main camera moves
        // Translate defaults to local space, so the drift follows the object's rotation.
        gameObject.transform.Translate(cameraMoveSpeed_x * Time.deltaTime, cameraMoveSpeed_y * Time.deltaTime, cameraMoveSpeed_z * Time.deltaTime);
    }
}
