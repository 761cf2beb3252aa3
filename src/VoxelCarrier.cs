/*
 * Lets the player grab a boulder under the mouse, hold it at an adjustable distance in front of
 * this camera, then drop or throw it. Each LateUpdate either moves the held boulder and handles
 * drop or throw, or, with nothing held, tries PickUp on the pickup button.
 */
using UnityEngine;
using Rewired;

public class VoxelCarrier : MonoBehaviour
{
    public VoxelBoulder HeldObject;
    public float Distance;
    private Transform Transform;
    private Player Input;

    public Camera Camera;

    void Start()
    {
        Transform = this.transform;
        Input = ReInput.players.GetPlayer("player");
        // Replaces any Camera assigned in the inspector with the one on this object.
        Camera = GetComponent<Camera>();
    }

    void LateUpdate()
    {
        if(HeldObject != null)
        {
            var Wheel = Input.GetAxis("pushpull");
            Distance += Wheel;

            if (Distance < 3)
            {
                Distance = 3;
            }

            // Size / 2 is integer division, so a size of 5 shifts by 2 and centres the blocks on
            // the point Distance units ahead; snapping afterwards keeps the boulder on whole
            // units.
            HeldObject.transform.position = Transform.position - HeldObject.Size / 2 + Transform.forward * Distance;

            HeldObject.SnapToGrid();

            if (Input.GetButtonDown("drop"))
            {
                HeldObject = null;
            }

            // Only checked when drop was not pressed, so drop wins when both come in one frame.
            else if (Input.GetButtonDown("throw"))
            {
                var Rb = HeldObject.GetComponent<Rigidbody>();
                Rb.isKinematic = false;
                Rb.AddForce(Transform.forward * 10, ForceMode.Impulse);
                HeldObject = null;
            }
        }
        else
        {
            if (Input.GetButtonDown("pickup"))
            {
                PickUp();
            }
        }
    }

    void PickUp()
    {
        int Range = 5000;

        // The full UnityEngine.Input name is needed because the Input field hides it.
        var Ray = Camera.ScreenPointToRay(UnityEngine.Input.mousePosition);
        RaycastHit Hitinfo;

        if (Physics.Raycast(Ray, out Hitinfo, Range))
        {
            // Searching parents lets a hit on any block resolve to the boulder that owns it.
            var Voxel = Hitinfo.transform.GetComponentInParent<VoxelBoulder>();

            if(Voxel != null)
            {
                HeldObject = Voxel;
            }
        }
    }
}
