/*
 * Steers a unit each frame toward a destination that FixedUpdate picks from a decision. The unit
 * retreats when the global retreat flag is set, attacks when its Attack component has targets,
 * investigates when hostile objects are in range, and otherwise advances to defaultDestination.
 * Candidates come from an overlap sphere between minRadius and maxRadius. They are sorted so
 * objects with an Attack component come first, then nearer before farther. While attacking, the
 * unit stands still and Attack applies the damage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Motor : MonoBehaviour
{
    [SerializeField] private Vector3 defaultDestination = Vector3.zero;
    [SerializeField] private float maxRadius = 10;
    [SerializeField] private float minRadius = 1;
    [SerializeField] private float speed = 1;

    /// <summary>
    /// Public, but FixedUpdate overwrites it every physics step, so an outside value lasts only
    /// until then.
    /// </summary>
    public DecisionTypes decision;

    private Attack attack;
    private FactionInfo factionInfo;
    private List<Attackable> pointsOfInterest = new List<Attackable>();
    private Vector3 destination;

    private void Start()
    {
        attack = GetComponent<Attack>();
        factionInfo = GetComponent<FactionInfo>();

        destination = defaultDestination;
    }

    private void Update()
    {
        // An attacking unit holds position; every other decision moves it straight ahead at speed
        // units per second.
        if (decision != DecisionTypes.Attack)
        {
            float deltaX = speed * Time.deltaTime;
            // The aim point is lifted by half the unit's Y scale, and movement follows forward, so
            // the unit travels along that slight tilt.
            transform.LookAt(destination + (Vector3.up * transform.localScale.y / 2.0f));
            transform.position += transform.forward * deltaX;
        }
    }

    private void FixedUpdate()
    {
        // Handle decisions
        if (GameManager.IsRetreating)
        {
            // Retreat overrides every other decision and skips the point-of-interest search.
            decision = DecisionTypes.Retreat;
        }
        else
        {
            GetPointsOfInterest();

            if (pointsOfInterest.Count > 0)
            {
                // CanAttack uses Attack's own list and radius, so a unit can see points of
                // interest yet only investigate.
                if (attack != null && attack.CanAttack())
                {
                    decision = DecisionTypes.Attack;
                }
                else
                {
                    decision = DecisionTypes.Investigate;
                }
            }
            else
            {
                decision = DecisionTypes.Advance;
            }
        }

        // Handle actions
        switch (decision)
        {
        case DecisionTypes.Advance:
            destination = defaultDestination;
            break;
        case DecisionTypes.Retreat:
            // Reflects defaultDestination through the current position; e.g. at (5,0,0) with
            // default (0,0,0) this gives (10,0,0). It is recomputed each step, so the unit keeps
            // moving away.
            destination = 2.0f * transform.position - defaultDestination;
            break;
        case DecisionTypes.Investigate:
            // Index 0 exists here because Investigate and Attack are only chosen this step when
            // the list is non-empty.
            destination = pointsOfInterest[0].transform.position;
            break;
        case DecisionTypes.Attack:
            destination = pointsOfInterest[0].transform.position;
            break;
        }
    }

    private void GetPointsOfInterest()
    {
        pointsOfInterest.Clear();

        if (factionInfo == null) throw new Exception("No faction info");

        Collider[] hits = Physics.OverlapSphere(transform.position, maxRadius, GameManager.AttackableLayers);

        float minRadiusSqr = minRadius * minRadius;

        foreach (Collider hit in hits)
        {
            if (hit.gameObject == gameObject) continue;
            // Objects closer than minRadius are ignored; e.g. minRadius 1 drops anything under 1
            // squared unit away.
            if (Vector3.SqrMagnitude(transform.position - hit.transform.position) < minRadiusSqr) continue;

            Attackable hitAttackable = hit.GetComponent<Attackable>();
            FactionInfo hitFactionInfo = hit.GetComponent<FactionInfo>();

            if (hitAttackable != null && hitFactionInfo != null)
            {
                if (factionInfo.IsHostileTarget(hitFactionInfo))
                {
                    pointsOfInterest.Add(hitAttackable);
                }
            }
        }

        pointsOfInterest.Sort(delegate (Attackable x, Attackable y)
        {
            Attack xa = x.GetComponent<Attack>();
            Attack ya = y.GetComponent<Attack>();
            float xDist = Vector3.SqrMagnitude(transform.position - x.transform.position);
            float yDist = Vector3.SqrMagnitude(transform.position - y.transform.position);

            if (x == y) return 0;

            // Objects that have an Attack component sort before those without, regardless of
            // distance.
            if (xa != null && ya == null)
            {
                return -1;
            }
            else if (xa == null && ya != null)
            {
                return 1;
            }
            else if (Mathf.Approximately(xDist, yDist))
            {
                return 0;
            }
            else if (xDist < yDist)
            {
                return -1;
            }
            else if (xDist > yDist)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        });
    }

    private void OnDrawGizmos()
    {
        Vector3 position = transform.position;

        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(position, maxRadius);
        Gizmos.DrawWireSphere(position, minRadius);
        Gizmos.DrawLine(position, destination);
    }
}
