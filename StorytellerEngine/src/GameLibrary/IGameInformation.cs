namespace StorytellerEngine.GameLibrary;

/// <summary>
/// What a game tells the engine about itself.
/// </summary>
public interface IGameInformation
{
    /// <summary>
    /// The highest score the game can award.
    /// </summary>
    int MaxScore { get; }

    /// <summary>
    /// The InternalId of the room the player starts in.
    /// </summary>
    string StartroomName { get; }

    string Title { get; }

    /// <summary>
    /// Separate from SaveGameVersion, which is what a save records and is checked against.
    /// </summary>
    string Version { get; }

    /// <summary>
    /// Saves of another version are refused.
    /// </summary>
    string SaveGameVersion { get; }

    string Credits { get; }

    string Copyright { get; }

    string GetIntroText();

    string GetEpilogueText();

    /// <summary>
    /// When false, Achievements is never read and achievement saving and restoring are skipped.
    /// </summary>
    bool HasAchievements { get; }

    IEnumerable<Achievement> Achievements { get; }

    /// <summary>
    /// The game's own help topics, beside the engine's.
    /// </summary>
    IDictionary<string, string> HelpTopics { get; }
}
