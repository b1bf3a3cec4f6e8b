namespace StorytellerEngine.Parser;

/// <summary>
/// Parse results hold word ids only, as in ParsedCommand, and never game objects.
/// </summary>
public interface ICommandParser
{
    /// <summary>
    /// Registers the words and the grammar.
    /// </summary>
    void Initialize(GameContext context);

    /// <summary>
    /// Parses a command; null when it is not understood.
    /// </summary>
    ParsedCommand Parse(GameContext context, string input);

    /// <summary>
    /// Parses an object name alone (the answer to "Which do you mean?"); null when it is none.
    /// </summary>
    ParsedObjectReference ParseObject(GameContext context, string input);
}
