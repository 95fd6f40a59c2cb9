/// <summary>
/// What to place, chosen by name through the host's place command.
/// </summary>
public enum PlaceableTypes
{
    None,
    Harvester,
    Turret,
    Wall
}
