namespace StorytellerEngine;

/// <summary>
/// Saved with the game as a number.
/// </summary>
public enum GameEventType
{
    /// <summary>Fires every N turns.</summary>
    Daemon = 0,
    /// <summary>Fires once, after N turns.</summary>
    Trigger = 1
}
