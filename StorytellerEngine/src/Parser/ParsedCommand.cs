namespace StorytellerEngine.Parser;

/// <summary>
/// A sentence understood by the parser, in word ids.
/// </summary>
public class ParsedCommand
{
    public int Verb { get; set; }
    public int VerbParameter { get; set; }
    public int? Determiner { get; set; }
    public int? Preposition { get; set; }
    public int? IndirectPreposition { get; set; }
    public int? Postposition { get; set; }
    public string HelpTopic { get; set; }
    public string Arg { get; set; }
    public ParsedObjectReference DirectObject { get; set; }
    public ParsedObjectReference IndirectObject { get; set; }
}

/// <summary>
/// An object as the player named it: a noun and its adjectives.
/// </summary>
public class ParsedObjectReference
{
    /// <summary>
    /// This is null when the player gave only adjectives, such as the answer "red".
    /// </summary>
    public int? Noun { get; set; }
    public List<int> Adjectives { get; } = new();

    /// <summary>
    /// Adds the player's answer to "Which do you mean?" to this reference.
    /// </summary>
    public void Merge(ParsedObjectReference other)
    {
        // The answer's noun replaces the old one only when it has one.
        Noun = other.Noun ?? Noun;
        // Except also drops repeats inside the answer. For example, [3, 5] merged with [5, 7, 7]
        // gives [3, 5, 7].
        Adjectives.AddRange(other.Adjectives.Except(Adjectives));
    }
}
