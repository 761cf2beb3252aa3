/*
 * Lets the player break and rebuild cells of the VoxelSpawner grid with the mouse. Left click
 * clears the hit cell from the grid, reveals its six neighbours and pushes the object onto a
 * stack. Right click finds which face was hit and puts the most recently broken object into the
 * cell beyond that face. Both rays stop at interactionDistance.
 */
using System.Collections.Generic;
using UnityEngine;

public class VoxelInteraction : MonoBehaviour
{
    public float interactionDistance = 10.0f;
    private new Camera camera;
    private List<GameObject> inventory = new List<GameObject>();
    private VoxelSpawner world;

    // Start is called before the first frame update
    void Start()
    {
        camera = GetComponent<Camera>();
        world = FindObjectOfType<VoxelSpawner>();
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Break();
        }

        if (Input.GetMouseButtonDown(1))
        {
            Place();
        }
    }

    private void Break()
    {
        Ray ray = camera.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray, out RaycastHit hitInfo, interactionDistance))
        {
            // Neighbours are revealed after removal because interior cells may have started
            // inactive; the removed object is only deactivated, so it can be placed again.
            world.RemoveCell(hitInfo.transform.position);
            world.EnableNeighbors(hitInfo.transform.position);
            inventory.Add(hitInfo.transform.gameObject);
        }
    }

    private void Place()
    {
        Ray ray = camera.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray, out RaycastHit hitInfo, interactionDistance))
        {
            // Offset from the hit block's centre to the hit point; its largest component tells
            // which face was struck, e.g. (0.5, 0.2, -0.1) gives right.
            Vector3 direction = hitInfo.point - hitInfo.transform.position;
            Debug.Log(direction);

            float absX = Mathf.Abs(direction.x);
            float absY = Mathf.Abs(direction.y);
            float absZ = Mathf.Abs(direction.z);

            // On ties the later checks win, so z beats y and y beats x.
            if (absX >= absY && absX >= absZ)
            {
                direction = Vector3.right * Mathf.Sign(direction.x);
            }
            if (absY >= absX && absY >= absZ)
            {
                direction = Vector3.up * Mathf.Sign(direction.y);
            }
            if (absZ >= absX && absZ >= absY)
            {
                direction = Vector3.forward * Mathf.Sign(direction.z);
            }
            Debug.Log(direction);

            if (inventory.Count == 0)
            {
                return;
            }

            // The object leaves the stack only if the target slot was empty.
            if(world.AddCell(inventory[inventory.Count - 1], hitInfo.transform.position + direction))
            {
                inventory.RemoveAt(inventory.Count - 1);
            }
        }
    }
}
