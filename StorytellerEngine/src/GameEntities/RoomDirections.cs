namespace StorytellerEngine.GameEntities;

/// <summary>
/// The directions of exits; players see the names in lower case.
/// </summary>
public enum RoomDirections
{
    /// <summary>
    /// None is what an actor enters with when it comes through no exit; InvertDirection throws for
    /// it.
    /// </summary>
    None = 0,
    North,
    NorthEast,
    East,
    SouthEast,
    South,
    SouthWest,
    West,
    NorthWest,
    Up,
    Down,
    In,
    Out
}

[Flags]
public enum ExitFlags
{
    None = 0,
    Secret = 1 << 0,
    Silent = 1 << 1,
    Closed = 1 << 2,
    Locked = 1 << 3,
    AutoOpen = 1 << 4,
}

public enum DialDirection
{
    None,
    Left,
    Right
}
