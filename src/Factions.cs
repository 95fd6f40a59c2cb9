using System;

/// <summary>
/// A flag mask: FactionInfo's hostile field may hold several factions.
/// </summary>
[Flags]
public enum Factions
{
    Player = 1,
    Enemy = 2
}
