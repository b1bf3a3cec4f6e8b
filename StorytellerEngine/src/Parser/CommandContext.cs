using StorytellerEngine.GameEntities;

namespace StorytellerEngine.Parser;

/// <summary>
/// A parsed command with its objects found in the game world, handed to the entity that handles it.
/// </summary>
public class CommandContext
{
    public int Verb { get; set; }
    public int VerbParameter { get; set; }
    public int? Preposition { get; set; }
    public int? IndirectPreposition { get; set; }
    public int? Postposition { get; set; }
    public string HelpTopic { get; set; }
    public string Argument { get; set; }
    public Item Object { get; set; }
    public Item IndirectObject { get; set; }

    /// <summary>
    /// The verb alone, with no preposition before or after the object.
    /// </summary>
    public bool IsVerb(int verb) => Verb == verb && !Preposition.HasValue && !IndirectPreposition.HasValue;

    /// <summary>
    /// Unlike the one-argument overload, this ignores IndirectPreposition, and a command with no
    /// Preposition never matches, since null never equals an int.
    /// </summary>
    public bool IsVerb(int verb, int preposition) => Verb == verb && Preposition == preposition;

    /// <summary>
    /// The key under which <see cref="Item.RegisterVerbHandler(int, Func{bool})"/> and its overloads store a handler.
    /// </summary>
    public string GetHandlerCode()
    {
        if (IndirectPreposition.HasValue && IndirectObject != null)
        {
            // The double dash keeps this apart from the plain verb-preposition key: verb 7 with
            // indirect preposition 3 and an indirect object of id K gives "7--3-K".
            return $"{Verb}--{IndirectPreposition}-{IndirectObject.InternalId}";
        }
        // With an indirect preposition but no indirect object, this falls back to "7-2" when
        // Preposition is 2, or to "7" when there is none.
        return Preposition.HasValue ? $"{Verb}-{Preposition}" : $"{Verb}";
    }
}
