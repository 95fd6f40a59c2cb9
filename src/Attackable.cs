/*
 * Holds an object's health and destroys the object once damage brings health to zero or below. On
 * destruction it spawns a reap effect that carries the object's HarvestInfo value back toward the
 * global harvest. Repair spends harvest through GameManager.Sow to restore full health.
 */
using System;
using UnityEngine;

public class Attackable : MonoBehaviour
{
    [SerializeField] private float health = 10;
    [SerializeField] private float maxHealth = 10;
    private HarvestInfo harvestInfo;


    private void Start()
    {
        // Overwrites the serialized health, so every object begins at maxHealth.
        health = maxHealth;
        harvestInfo = GetComponent<HarvestInfo>();
    }

    private void Update()
    {
    }

    public void Repair()
    {
        if (harvestInfo == null)
        {
            throw new System.Exception("Cannot Repair; No HarvestInfo found");
        }

        // Cost scales with missing health; e.g. worth 10, multiplier 2 and health 4 of 10 give 0.6
        // missing and a cost of 12.
        float missingHealthFraction = 1.0f - (health / maxHealth);
        float repairCost = harvestInfo.GetBaseValue() * harvestInfo.GetCostMultiplier() * missingHealthFraction;

        // Strictly less: holding exactly the cost repairs nothing.
        if (repairCost < GameManager.Harvest)
        {
            GameManager.Sow(repairCost);
            health = maxHealth;
        }
    }

    public void TakeDamage(float damage)
    {
        health -= damage;
        if (health <= 0)
        {
            health = 0;
            Reap();
        }
    }

    private void OnDestroy()
    {
        // IsQuitting is set from OnApplicationQuit, so no effect spawns during shutdown; objects
        // without HarvestInfo spawn none.
        if (!GameManager.IsQuitting && harvestInfo != null)
        {
            GameObject goReapEffect = Instantiate(GameManager.ReapEffectPrefab, transform.position, transform.rotation);
            Harvest hReapEffect = goReapEffect.GetComponent<Harvest>();

            if (hReapEffect == null)
            {
                throw new System.Exception("ReapEffect game object does not have Harvest component");
            }

            // Read at destruction, so a killed object at health 0 yields exactly its base worth.
            hReapEffect.value = harvestInfo.GetValue();
        }
    }

    public void Reap()
    {
        Destroy(gameObject);
    }

    public float GetHealthPercentage()
    {
        return health / maxHealth;
    }

    public float GetMaxHealth()
    {
        return maxHealth;
    }
}
