/// <summary>
/// Interaction mode, chosen by name through the host's mode command.
/// </summary>
public enum InteractionTypes
{
    None,
    Place,
    Repair,
    Reap
}
