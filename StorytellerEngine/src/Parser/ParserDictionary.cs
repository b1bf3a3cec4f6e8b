namespace StorytellerEngine.Parser;

/// <summary>
/// All words known to the parser. The same word of the same type always gets the same id, so the
/// game world can register its nouns and adjectives again on every restart and restore.
/// </summary>
public class ParserDictionary
{
    public const int InvalidWord = -1;

    /// <summary>
    /// Keys are lower-case text. One word is kept per type, so the same text can be both a noun and
    /// an adjective.
    /// </summary>
    private readonly Dictionary<string, List<Word>> words = new();
    /// <summary>
    /// Ids are pre-incremented and start at 1, so they never equal InvalidWord.
    /// </summary>
    private int lastId;

    public int AddDeterminer(string word, bool isDiscardable = true) => Add(word, WordType.Determiner, isDiscardable);

    public int AddPreposition(string word) => Add(word, WordType.Preposition);

    public int RegisterVerbPostfix(string word) => Add(word, WordType.Postposition);

    public int RegisterVerb(string word) => Add(word, WordType.Verb);

    /// <summary>
    /// The alias takes the verb's id, so it parses as that verb.
    /// </summary>
    public int RegisterVerbAlias(string alias, int verb) => Add(alias, WordType.Verb, false, verb);

    public int AddHelpTopic(string topic) => Add(topic, WordType.HelpTopic);

    public int AddHelper(string word) => Add(word, WordType.HelperWord);

    public int AddNoun(string noun) => Add(noun, WordType.Noun);

    public int AddAdjective(string adjective) => Add(adjective, WordType.Adjective);

    public Word[] FindAll(string token) => words.TryGetValue(token, out var found) ? found.ToArray() : Array.Empty<Word>();

    private int Add(string text, WordType type, bool isDiscardable = false, int? id = null)
    {
        text = text.ToLower();
        if (!words.TryGetValue(text, out var meanings))
        {
            words[text] = meanings = new List<Word>();
        }

        // Adding a word again with the same type returns its first id. The new isDiscardable flag
        // and alias id are then ignored.
        var word = meanings.FirstOrDefault(w => w.Type == type);
        if (word == null)
        {
            word = new Word { Id = id ?? ++lastId, Type = type, WordBaseForm = text, IsDiscardable = isDiscardable };
            meanings.Add(word);
        }
        return word.Id;
    }
}
