/*
 * Shows a ghost of the selected Turret or Wall under the cursor and, on left-mouse release, spends
 * harvest to spawn a copy. Start builds two ghosts per type, one for a free spot and one for a
 * blocked spot, keyed by type and validity. Update box-casts from the cursor, picks and positions
 * the matching ghost and handles the click. FixedUpdate turns placementRotation with the W, A, S
 * and D keys. Every ghost stays hidden while the selection is None or has no entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlacementManager : MonoBehaviour
{
    public float placementRotation = 0;
    public PlaceableTypes selectedPlacement = PlaceableTypes.Harvester;

    /// <summary>
    /// Tuple compares by value, so a newly built tuple with the same items finds the stored entry.
    /// </summary>
    private Dictionary<Tuple<PlaceableTypes, bool>, GameObject> placementObjects = new Dictionary<Tuple<PlaceableTypes, bool>, GameObject>();

    /// <summary>
    /// Written at the end of Update and used only by the editor gizmo.
    /// </summary>
    private bool placeable = false;
    private Vector3 placeableCenter;
    private Vector3 placeableSize;

    private void Start()
    {
        // Ghosts spawn 1000 units above the origin until Update moves the active one.
        Vector3 farAway = Vector3.up * 1000;
        Quaternion rotationOffset = Quaternion.Euler(Vector3.up * placementRotation);

        // Only Turret and Wall have entries. Update hides every ghost for any other selection.
        placementObjects.Add(new Tuple<PlaceableTypes, bool>(PlaceableTypes.Turret, true), Instantiate(GameManager.TurretPrefab, farAway, rotationOffset));
        placementObjects.Add(new Tuple<PlaceableTypes, bool>(PlaceableTypes.Turret, false), Instantiate(GameManager.TurretNopePrefab, farAway, rotationOffset));
        placementObjects.Add(new Tuple<PlaceableTypes, bool>(PlaceableTypes.Wall, true), Instantiate(GameManager.WallPrefab, farAway, rotationOffset));
        placementObjects.Add(new Tuple<PlaceableTypes, bool>(PlaceableTypes.Wall, false), Instantiate(GameManager.WallNopePrefab, farAway, rotationOffset));
    }

    private void Update()
    {
        if (!GameManager.Interactable)
        {
            selectedPlacement = PlaceableTypes.None;
        }

        if (selectedPlacement == PlaceableTypes.None)
        {
            HideAllPlacementObjects();
            return;
        }

        // Only the free-spot ghost is looked up here; its collider sets the search box size.
        placementObjects.TryGetValue(new Tuple<PlaceableTypes, bool>(selectedPlacement, true), out GameObject selectedPlacementPrefab);
        
        if (selectedPlacementPrefab == null)
        {
            HideAllPlacementObjects();
            return;
        }

        BoxCollider selectedCollider = selectedPlacementPrefab.GetComponent<BoxCollider>();

        if (selectedCollider == null)
        {
            throw new Exception("Placement Object has no Box Collider");
        }

        Vector3 mousePosition = Input.mousePosition;
        Vector3 cameraForward = Camera.main.transform.forward;
        float forwardOffset = 5;

        // The search starts 5 units along the camera's forward from the cursor's world point.
        Vector3 searchCenter = Camera.main.ScreenToWorldPoint(mousePosition) + cameraForward * forwardOffset;
        Vector3 halfExtents = selectedCollider.size / 2.0f;
        // The cast origin is raised by half the collider height along the ghost's up and pushed
        // another 5 units forward.
        Vector3 searchHead = searchCenter + halfExtents.y * selectedPlacementPrefab.transform.up + cameraForward * forwardOffset;
        Quaternion rotation = Quaternion.Euler(Vector3.up * placementRotation);

        // No distance is passed, so the box sweeps without limit along the camera's forward.
        RaycastHit[] hits = Physics.BoxCastAll(searchHead, halfExtents, cameraForward, rotation);

        placeableCenter = searchHead;
        placeableSize = halfExtents * 2.0f;
        bool placeable = hits.Length != 0;

        // With no hits, the ghosts keep their previous state and position, and nothing can be
        // placed this frame.
        if (!placeable) return;

        // Without a layer-10 hit, the spawn point stays at the world origin.
        Vector3 hitPosition = Vector3.zero;

        foreach (RaycastHit hit in hits)
        {
            int hitLayerID = hit.transform.gameObject.layer;
            // Any hit on layer 8 or 9 blocks placement; a layer-10 hit supplies the spawn point,
            // and the last such hit wins.
            switch (hitLayerID)
            {
            case 8:
            case 9:
                placeable = false;
                break;
            case 10:
                hitPosition = hit.point;
                break;
            }
        }
        
        selectedPlacementPrefab = SetPlacementObject(selectedPlacement, placeable);

        if (selectedPlacementPrefab == null)
        {
            return;
        }

        // The ghost sits at the search center, while a placed copy goes to the layer-10 hit point.
        selectedPlacementPrefab.transform.SetPositionAndRotation(searchCenter, rotation);

        if (placeable && Input.GetMouseButtonUp(0))
        {
            // The spawned object is a copy of the active ghost, so its cost comes from the ghost's
            // HarvestInfo.
            HarvestInfo hi = selectedPlacementPrefab.GetComponent<HarvestInfo>();
            // Strictly less: having exactly the cost is not enough and shows the prompt instead.
            if (hi.GetCost() < GameManager.Harvest)
            {
                GameManager.Sow(hi.GetCost());
                Instantiate(selectedPlacementPrefab, hitPosition, rotation);
            } else {
                GameManager.PromptManager.MoreGas();
            }
        }

        this.placeable = placeable;
    }

    private void FixedUpdate()
    {
        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.D))
        {
            // One degree per physics step, so the turn rate follows the fixed timestep; W or D
            // wins when both directions are held.
            placementRotation += 1;
        }
        else if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.S))
        {
            placementRotation -= 1;
        }

        // Wraps into 0 to 360, leaving exactly 360 as is; e.g. 361 becomes 1 and -1 becomes 359.
        while (placementRotation > 360)
        {
            placementRotation -= 360;
        }

        while (placementRotation < 0)
        {
            placementRotation += 360;
        }
    }

    private void HideAllPlacementObjects()
    {
        foreach (GameObject go in placementObjects.Values)
        {
            go.SetActive(false);
        }
    }

    private GameObject SetPlacementObject(PlaceableTypes type, bool placeable)
    {
        HideAllPlacementObjects();

        if (type == PlaceableTypes.None) return null;

        // The indexer throws for a missing key; Update only gets here after finding the free-spot
        // entry for this type.
        GameObject placementObject = placementObjects[new Tuple<PlaceableTypes, bool>(type, placeable)];

        if (placementObject != null)
        {
            placementObject.SetActive(true);
        }

        return placementObject;
    }

    public GameObject GetPlacementObject(PlaceableTypes type, bool placeable)
    {
        // Same indexer rule: only Turret and Wall have entries, so other types throw.
        return placementObjects[new Tuple<PlaceableTypes, bool>(type, placeable)];
    }

    private void OnDrawGizmos()
    {
        if (placeable)
        {
            Gizmos.color = Color.green;
            Gizmos.DrawWireCube(placeableCenter, placeableSize);
        }
        else
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireCube(placeableCenter, placeableSize);
        }
    }
}
