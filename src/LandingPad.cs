/*
 * Drives the ship's thruster phase. Landing and Launching disable interaction, play the thruster
 * effect and set the global retreat flag that Motor reads. After thrusterDelay they damage every
 * Attackable within radius except the ship. The stop methods end the retreat and the effect, but
 * only StopLanding restores interaction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LandingPad : MonoBehaviour
{
    public float radius = 20f;
    public float damage = 10000;
    [SerializeField] private float thrusterDelay = 2.5f;
    [SerializeField] private ParticleSystem ThrusterEffect;

    private void Start()
    {
        ThrusterEffect.Stop();
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.magenta;
        Gizmos.DrawWireSphere(transform.position, radius);
    }

    private IEnumerator ThrusterDestruction()
    {
        // Enough time for the ship to lift off the ground
        // In Seconds
        yield return new WaitForSeconds(thrusterDelay);

        // The search ignores faction, so the player's own objects inside the radius are damaged
        // too.
        Collider[] hits = Physics.OverlapSphere(transform.position, radius, GameManager.AttackableLayers);

        if (hits.Length != 0)
        {
            foreach (Collider hit in hits)
            {
                // Colliders carrying a Ship component are skipped, so the thrust never damages the
                // ship.
                Ship s = hit.GetComponent<Ship>();
                if (s != null)
                {
                    continue;
                }
                Attackable a = hit.GetComponent<Attackable>();
                if (a != null)
                {
                    a.TakeDamage(damage);
                }
            }
        }
    }

    public void Landing()
    {
        GameManager.Interactable = false;
        ThrusterEffect.Play();
        GameManager.Retreat();
        // The coroutine runs once per call, so each Landing or Launching deals one burst of
        // damage.
        StartCoroutine(ThrusterDestruction());
    }

    public void StopLanding()
    {
        GameManager.StopRetreat();
        ThrusterEffect.Stop();
        GameManager.Interactable = true;
    }

    public void Launching()
    {
        GameManager.Interactable = false;
        ThrusterEffect.Play();
        GameManager.Retreat();
        StartCoroutine(ThrusterDestruction());
    }

    public void StopLaunching()
    {
        GameManager.StopRetreat();
        // Unlike StopLanding, this leaves GameManager.Interactable false.
        ThrusterEffect.Stop();
    }
}
