namespace StorytellerEngine.Filters;

using static StorytellerEngine.Parser.Dictionary.Verbs;

internal sealed class VerbFilters
{
	/// <summary>
	/// The filter functions indexed by a verb.
	/// </summary>
	private Dictionary<int, VerbFilter> Filters { get; } = new Dictionary<int, VerbFilter>();

	#region Interface

	/// <summary>
	/// Constructs a new verb filter.
	/// </summary>
	public VerbFilters()
	{
		// Registering through Register means a later call for the same verb replaces these
		// defaults.
		Register(Take, TakeFilter);
        Register(Drop, DropFilter);
	}

	/// <summary>
	/// Registers a verb filter of type Item[] -> Item[]. The filter takes found objects and returns
	/// a filtered array of item entries.
	/// </summary>
	/// <param name="verb">The verb which is to be attached the filter.</param>
	/// <param name="filter">The filter function.</param>
	public void Register(int verb, VerbFilter filter)
	{
		// The indexer overwrites any filter already registered for this verb instead of throwing,
		// as Add would.
		Filters[verb] = filter;
	}

	/// <summary>
	/// Uses the registered filter to filter out items via a verb filter.
	/// </summary>
	/// <param name="verb">The verb which has the filter attached using Register() method.</param>
	/// <param name="foundObjects">The found objects.</param>
	/// <returns>Filtered subset of found objects.</returns>
	public GameEntities.Item[] Filter(int verb, GameEntities.Item[] foundObjects)
	{
        // Verbs without a registered filter get the found objects back unchanged.
        if (Filters.ContainsKey(verb))
            return Filters[verb](verb, foundObjects);

		return foundObjects;
	}

	#endregion

	#region "Filters

	private GameEntities.Item[] TakeFilter(int verb, GameEntities.Item[] foundObjects)
	{
        // With no player contents nothing is held, so every found object is still takeable.
        if (GameState.Player.Contents == null)
            return foundObjects;

        var ret = foundObjects.Where(obj => !GameState.Player.Contains(obj)).ToArray();

        // This also fires when foundObjects was empty to begin with; the caller still gets the
        // empty array.
        if (ret.Length == 0)
	        Engine.Say("You already have every such object in your posession.");
		
        return ret;
	}

    private GameEntities.Item[] DropFilter(int verb, GameEntities.Item[] foundObjects)
    {
        // With no player contents nothing can be dropped, so the result is always empty here.
        if (GameState.Player.Contents == null)
            return Array.Empty<GameEntities.Item>();

        var ret = foundObjects.Where(obj => GameState.Player.Contains(obj)).ToArray();

        if (ret.Length == 0)
	        Engine.Say("You do not have any such object with you, so dropping is not an option.");

        return ret;
    }

	#endregion

	/// <summary>
	/// Resolved through GameContext.Instance on each access rather than cached.
	/// </summary>
	private GameState GameState => GameContext.Instance.GameState;
	private Engine Engine => GameContext.Instance.Engine;
}
