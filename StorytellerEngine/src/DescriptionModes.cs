namespace StorytellerEngine;

/// <summary>
/// How rooms are described on entering; saved with the game as a number.
/// </summary>
public enum RoomDescriptionMode
{
    /// <summary>
    /// Keep these numbers fixed, because renumbering changes what older saves restore to.
    /// </summary>
    FirstLong = 0,
    AlwaysLong = 1,
    AlwaysShort = 2
}

/// <summary>
/// Whether the exits are listed with the room; saved with the game as a number.
/// </summary>
public enum ExitDescriptionMode
{
    NeverShown = 0,
    AlwaysShown = 1
}
