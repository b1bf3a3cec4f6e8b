namespace StorytellerEngine.Filters;

/// <summary>
/// Narrows the objects found for a verb.
/// </summary>
internal delegate GameEntities.Item[] VerbFilter(int verb, GameEntities.Item[] foundObjects);
