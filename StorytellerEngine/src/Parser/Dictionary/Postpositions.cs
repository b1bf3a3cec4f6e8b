namespace StorytellerEngine.Parser.Dictionary;

/// <summary>
/// Word ids of the postpositions (the particles of verbs such as "pick up"), assigned when the parser registers them.
/// </summary>
public static class Postpositions
{
    /// <summary>
    /// "on", "off" and "in" are also registered as prepositions, so one token carries both
    /// meanings.
    /// </summary>
    public static int Down, Up, On, Off, Out, In;
}
