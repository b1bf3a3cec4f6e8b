namespace StorytellerEngine.Parser.Dictionary;

/// <summary>
/// Word ids of the helper words and the kept determiners, assigned when the parser registers them.
/// </summary>
public static class HelperWords
{
    /// <summary>
    /// Zero until Initialize assigns them; rules copy the value when built.
    /// </summary>
    public static int All, Everything, Left, Right;
}
