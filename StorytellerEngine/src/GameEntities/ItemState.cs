namespace StorytellerEngine.GameEntities;

/// <summary>
/// The changing state of an item; saved with the game as a number.
/// </summary>
[Flags]
public enum ItemState
{
    /// <summary>
    /// Each value is its own bit and is saved as a number, so existing bit positions must never be
    /// renumbered or reused.
    /// </summary>
    None = 0,
    Closed = 1 << 0,
    Locked = 1 << 1,
    Open = 1 << 2,
    Examined = 1 << 3,
    Found = 1 << 4,
    Visited = 1 << 5,
    IsIn = 1 << 6,
    IsOn = 1 << 7,
    IsUnder = 1 << 8,
    IsBehind = 1 << 9,
    LightsOn = 1 << 10,
    TurnedOn = 1 << 11,
    Pulled = 1 << 12,
    Sitting = 1 << 13,
    Lying = 1 << 14,
}
