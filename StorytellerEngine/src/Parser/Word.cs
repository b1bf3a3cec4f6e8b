namespace StorytellerEngine.Parser;

public enum WordType
{
    Unknown,
    Verb,
    Noun,
    Adjective,
    Determiner,
    Preposition,
    Postposition,
    HelperWord,
    HelpTopic
}

/// <summary>
/// One meaning of a word the parser knows. A typed word may have several meanings (one per type).
/// </summary>
public class Word
{
    /// <summary>
    /// Aliases of a verb share its id, so verbs should be compared by id rather than by text.
    /// </summary>
    public int Id { get; set; }
    public WordType Type { get; set; }
    /// <summary>
    /// ParserDictionary stores this in lower case.
    /// </summary>
    public string WordBaseForm { get; set; }

    /// <summary>
    /// A discardable determiner (a, an, the) is dropped from the input.
    /// </summary>
    public bool IsDiscardable { get; set; }
}
