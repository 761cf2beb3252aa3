/*
 * The middle mouse button toggles between a locked cursor with the controller enabled and physics
 * live, and a free cursor with the controller disabled and any Rigidbody made kinematic.
 */
using UnityEngine;

public class LockCursor : MonoBehaviour
{
    public MonoBehaviour controller;

    private Rigidbody rigidBody;
    // Use this for initialization
    private void Start()
    {
        if (controller == null)
        {
            // Update dereferences controller, so it must either be assigned in the Inspector or an
            // ExtendedFlycam must sit on this object.
            controller = transform.GetComponent<ExtendedFlycam>();
        }

        rigidBody = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Mouse2))
        {
            if (Cursor.lockState == CursorLockMode.Locked)
            {
                Cursor.visible = true;
                Cursor.lockState = CursorLockMode.None;
                controller.enabled = false;
                if (rigidBody != null)
                    rigidBody.isKinematic = true;
            }
            else
            {
                Cursor.visible = true;
                Cursor.lockState = CursorLockMode.Locked;
                controller.enabled = true;
                if (rigidBody != null)
                    rigidBody.isKinematic = false;
            }
        }
    }
}
