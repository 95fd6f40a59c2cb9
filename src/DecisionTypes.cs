/// <summary>
/// Four named decision kinds, stored as the values 0 to 3.
/// </summary>
public enum DecisionTypes
{
    Advance,
    Investigate,
    Attack,
    Retreat
}
