namespace StorytellerEngine.Parser.Dictionary;

/// <summary>
/// Word ids of the prepositions, assigned when the parser registers them.
/// </summary>
public static class Prepositions
{
    /// <summary>
    /// Zero until Initialize runs; a rule built earlier would hold zero.
    /// </summary>
    public static int At, Over, Under, Behind, To, In, Into, On, Off, Onto, With, From;
}
