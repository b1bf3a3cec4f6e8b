namespace StorytellerEngine.GameLibrary;

/// <summary>
/// A library providing a game and its content.
/// </summary>
public abstract class GameLib
{
    public abstract IGameInformation Info { get; }

    /// <summary>
    /// Call back that a game state may request to fill itself in with particulars
    /// </summary>
    public virtual void InitializeGameWorld(GameState game)
    {
    }

    /// <summary>
    /// Hook run for a new game; the default does nothing.
    /// </summary>
    protected virtual internal void OnStartNewGame(GameState game)
    {

    }

    /// <summary>
    /// Hook for the game's end; overriding is optional.
    /// </summary>
    protected virtual internal void OnTheEnd(GameState game)
    {

    }
}
