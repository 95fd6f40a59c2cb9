/*
 * Turns a left-mouse release into a repair or a reap of the player's objects under the cursor,
 * depending on currentInteraction. Both actions cast a ray along the camera's forward from the
 * cursor's world point. They act on each hit that has a Player FactionInfo and an Attackable.
 */
using UnityEngine;

public class InteractionManager : MonoBehaviour
{
    public LayerMask interactableMask;

    public InteractionTypes currentInteraction;

    private void Update()
    {
        // The mode is not restored when interaction is re-enabled; it stays None until something
        // sets it again.
        if (!GameManager.Interactable)
        {
            currentInteraction = InteractionTypes.None;
        }

        if (Input.GetMouseButtonUp(0))
        {
            switch (currentInteraction)
            {
            case InteractionTypes.Repair:
                Repair();
                break;
            case InteractionTypes.Reap:
                Reap();
                break;
            }
        }
    }

    private void Reap()
    {
        Vector3 screenPoint = Input.mousePosition;
        Vector3 rayOrigin = Camera.main.ScreenToWorldPoint(screenPoint);
        Vector3 rayDirection = Camera.main.transform.forward;

        float rayLength = 1000f;

        // RaycastAll returns every collider along the ray, so one click affects all player objects
        // stacked on it.
        RaycastHit[] hits = Physics.RaycastAll(new Ray(rayOrigin, rayDirection), rayLength, interactableMask);

        foreach (RaycastHit hit in hits)
        {
            FactionInfo fi = hit.transform.GetComponent<FactionInfo>();

            if (fi != null && fi.Faction == Factions.Player)
            {
                Attackable a = hit.transform.GetComponent<Attackable>();

                if (a != null)
                {
                    // Reap destroys the object, and its OnDestroy spawns a reap effect that
                    // returns harvest.
                    a.Reap();
                }
            }
        }
    }

    private void Repair()
    {
        Vector3 screenPoint = Input.mousePosition;
        Vector3 rayOrigin = Camera.main.ScreenToWorldPoint(screenPoint);
        Vector3 rayDirection = Camera.main.transform.forward;

        float rayLength = 1000f;

        RaycastHit[] hits = Physics.RaycastAll(new Ray(rayOrigin, rayDirection), rayLength, interactableMask);

        foreach (RaycastHit hit in hits)
        {
            FactionInfo fi = hit.transform.GetComponent<FactionInfo>();

            if (fi != null && fi.Faction == Factions.Player)
            {
                Attackable a = hit.transform.GetComponent<Attackable>();

                if (a != null)
                {
                    // Throws if the object has no HarvestInfo, and repairs nothing unless harvest
                    // exceeds the cost.
                    a.Repair();
                }
            }
        }
    }
}
