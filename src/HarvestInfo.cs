/*
 * Prices an object for placement and repair and sets the harvest its reap effect returns. Base
 * worth is scaled by current health when an Attackable is present.
 */
using UnityEngine;

public class HarvestInfo : MonoBehaviour
{
    [SerializeField] private float worth = 10;
    [SerializeField] private float costMultipler = 2.0f;

    private Attackable attackable;

    private void Start()
    {
        attackable = GetComponent<Attackable>();
    }

    private float CalculateActualWorth()
    {
        float actualWorth = worth;

        if (attackable)
        {
            // Worth 10 gives 20 at full health and 10 at zero; GetCost then multiplies, e.g. 20 ×
            // 2 = 40.
            actualWorth += worth * attackable.GetHealthPercentage();
        }

        return actualWorth;
    }

    public float GetCostMultiplier()
    {
        return costMultipler;
    }

    public float GetBaseValue()
    {
        return worth;
    }

    public float GetCost()
    {
        return GetValue() * costMultipler;
    }

    public float GetValue()
    {
        return CalculateActualWorth();
    }
}
