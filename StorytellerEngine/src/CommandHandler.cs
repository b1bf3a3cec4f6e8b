namespace StorytellerEngine;

/// <summary>
/// Base of the classes that handle the player's commands.
/// </summary>
public abstract class CommandHandler
{
}
