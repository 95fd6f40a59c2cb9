/*
 * Finds hostile Attackable objects around this one and damages them on a repeating cooldown, with
 * an optional particle effect. FixedUpdate rebuilds the shared targets list with an overlap-sphere
 * search. Ranged and Melee narrow that list to the single nearest target, while AoE keeps all of
 * them. Update fires DoAttack whenever the cool flag is set, and each attack schedules a delayed
 * hit per target, a cooldown and a particle stop. Motor reads CanAttack to decide whether the unit
 * should stand and fight.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Attack : MonoBehaviour
{
    [SerializeField] private AttackType attackType;
    [SerializeField] private ParticleSystem myParticleSystem;

    private FactionInfo factionInfo;

    [SerializeField] private float damage = 5;
    [SerializeField] private float radius = 5;
    [SerializeField] private float cooldown = 1;
    [SerializeField] private float hitDelay = 0.1f;
    [SerializeField] private float particleDuration = 0.1f;

    /// <summary>
    /// True when the next attack may fire; Cooldown clears it for the cooldown duration.
    /// </summary>
    private bool cool = true;
    /// <summary>
    /// Rebuilt every physics step; DoAttack and CanAttack read whatever the latest FixedUpdate left
    /// here.
    /// </summary>
    private List<Attackable> targets = new List<Attackable>();


    private void Start()
    {
        factionInfo = GetComponent<FactionInfo>();
        myParticleSystem.Stop();
    }

    private void Update()
    {
        // Fires even when targets is empty, so the cooldown also cycles with nothing in range.
        if (cool)
        {
            DoAttack();
        }
    }

    private void FixedUpdate()
    {
        switch (attackType)
        {
        case AttackType.Ranged:
        case AttackType.Melee:
            GetClosestTarget();
            break;
        case AttackType.AoE:
            GetAllTargets();
            break;
        }
    }

    private void GetClosestTarget()
    {
        GetAllTargets();

        // With zero or one target there is nothing to narrow, so the list is left as found.
        if (targets.Count > 1)
        {
            targets.Sort(delegate (Attackable x, Attackable y)
            {
                // Squared distances give the same order as real distances without a square root.
                float xDist = Vector3.SqrMagnitude(transform.position - x.transform.position);
                float yDist = Vector3.SqrMagnitude(transform.position - y.transform.position);

                if (x == y || Mathf.Approximately(xDist, yDist)) return 0;
                else if (xDist < yDist) return -1;
                else if (xDist > yDist) return 1;
                else return 0;
            });

            // After the ascending sort the nearest is first; e.g. targets 3 and 5 units away leave
            // only the 3-unit one.
            Attackable target = targets[0];
            targets.Clear();
            targets.Add(target);
        }
    }

    private void GetAllTargets()
    {
        targets.Clear();

        // Start must have cached this object's FactionInfo before the first search.
        if (factionInfo == null) throw new Exception("No faction info");

        Collider[] hits = Physics.OverlapSphere(transform.position, radius, GameManager.AttackableLayers);

        foreach (Collider hit in hits)
        {
            // Skips this object's own collider, which the sphere also finds.
            if (hit.gameObject == gameObject) continue;

            Attackable hitAttackable = hit.GetComponent<Attackable>();
            FactionInfo hitFactionInfo = hit.GetComponent<FactionInfo>();

            if (hitAttackable != null && hitFactionInfo != null)
            {
                if (factionInfo.IsHostileTarget(hitFactionInfo))
                {
                    targets.Add(hitAttackable);
                }
            }
        }
    }

    private void DoAttack()
    {
        if (targets.Count > 0 && myParticleSystem != null)
        {
            if (attackType == AttackType.Ranged && targets[0] != null)
            {
                myParticleSystem.transform.LookAt(targets[0].transform.position);
            }
            myParticleSystem.Play();
        }

        foreach (Attackable target in targets)
        {
            // Destroyed Unity objects compare equal to null, so targets gone since the last
            // refresh are skipped.
            if (target == null) continue;

            StartCoroutine(DelayHit(target));
        }

        // Cooldown clears cool before its first yield, which runs inside StartCoroutine, so the
        // next Update cannot fire again.
        StartCoroutine(Cooldown());
        StartCoroutine(StopParticles());
    }

    /// <summary>
    /// Damage lands hitDelay seconds after the attack; e.g. hitDelay 0.1 and cooldown 1 put the hit
    /// 0.1 s in and the next attack about 1 s later.
    /// </summary>
    private IEnumerator DelayHit(Attackable target)
    {
        yield return new WaitForSeconds(hitDelay);

        // The target may have been destroyed during the wait.
        if (target != null)
        {
            target.TakeDamage(damage);
        }
    }

    private IEnumerator Cooldown()
    {
        cool = false;

        yield return new WaitForSeconds(cooldown);

        if (myParticleSystem != null)
        {
            myParticleSystem.Stop();
        }

        cool = true;
    }

    private IEnumerator StopParticles()
    {
        yield return new WaitForSeconds(particleDuration);

        if (myParticleSystem != null)
        {
            myParticleSystem.Stop();
        }
    }

    public bool CanAttack()
    {
        // Reflects the targets found by the latest FixedUpdate, not a fresh search.
        return targets.Count > 0;
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, radius);
    }

    public float GetDamage()
    {
        return damage;
    }

    public float GetRadius()
    {
        return radius;
    }
}
