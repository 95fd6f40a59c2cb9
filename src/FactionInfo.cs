/*
 * Tags an object with its faction and the factions it treats as hostile.
 */
using UnityEngine;

public class FactionInfo : MonoBehaviour
{
    [SerializeField] private Factions hostile;
    [SerializeField] private Factions faction;

    public Factions Faction { get { return faction; } }

    public bool IsHostileTarget(FactionInfo target)
    {
        // True only when every bit of the target's faction is also set in hostile.
        return (hostile & target.Faction) == target.faction;
    }
}
