/// <summary>
/// Kind of attack; the scene gives turrets Ranged and enemies Melee.
/// </summary>
public enum AttackType
{
    Melee,
    Ranged,
    AoE
}
