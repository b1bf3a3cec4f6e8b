namespace StorytellerEngine.Parser;

public enum EnglishGrammarTokenType
{
    Verb,
    Object,
    Preposition,
    Postposition,
    Determiner,
    Helper,
    HelpTopic,
    AnyWord,
    AnyNumber
}

/// <summary>
/// One sentence form of a verb: the tokens that follow the verb, in order.
/// </summary>
public class EnglishGrammarRule
{
    public int Verb { get; }
    private readonly List<(EnglishGrammarTokenType Type, int[] AllowedIds)> tokens = new();

    public EnglishGrammarRule(int verb)
    {
        Verb = verb;
    }

    public bool IsEmpty => tokens.Count == 0;

    /// <summary>
    /// Adds a token; when ids are given only those words match it.
    /// </summary>
    public EnglishGrammarRule AddToken(EnglishGrammarTokenType type, params int[] allowedIds)
    {
        tokens.Add((type, allowedIds));
        return this;
    }

    /// <summary>
    /// Matches the words after the verb to the tokens, one word a token except an Object, which spans
    /// optional adjectives followed by its noun. With <paramref name="unknownObjects"/> an object may be
    /// made of words that name no object, so that the command can answer that the object is not here.
    /// Returns the matched words, or null.
    /// </summary>
    internal List<Word> Match(List<Word[]> words, int tokenIndex, int wordIndex, bool unknownObjects)
    {
        // All tokens are used up, so the match succeeds only if no words are left over. Extra
        // trailing words make the rule fail.
        if (tokenIndex == tokens.Count)
        {
            return wordIndex == words.Count ? new List<Word>() : null;
        }
        // The words ran out before the tokens did. No token is optional.
        if (wordIndex == words.Count)
        {
            return null;
        }

        var (type, allowedIds) = tokens[tokenIndex];
        if (type == EnglishGrammarTokenType.Object)
        {
            // Each word is tried as the noun; a word that does not end the object must be an adjective.
            var phrase = new List<Word>();
            // The shortest object is tried first. The first word that can be a noun and lets the
            // remaining tokens match ends the object. In "small red box", "small" is tried as the
            // noun first and becomes an adjective when the rest fails.
            for (int i = wordIndex; i < words.Count; i++)
            {
                var noun = FindObjectWord(words[i], WordType.Noun, unknownObjects);
                var rest = noun == null ? null : Match(words, tokenIndex + 1, i + 1, unknownObjects);
                if (rest != null)
                {
                    phrase.Add(noun);
                    phrase.AddRange(rest);
                    return phrase;
                }

                var adjective = FindObjectWord(words[i], WordType.Adjective, unknownObjects);
                // A word that is neither a noun that fits nor an adjective cannot be part of the
                // object, so no longer object can match either.
                if (adjective == null) return null;
                phrase.Add(adjective);
            }
            return null;
        }

        var word = MatchSingleWord(type, allowedIds, words[wordIndex]);
        if (word == null) return null;

        var matched = Match(words, tokenIndex + 1, wordIndex + 1, unknownObjects);
        // Results are built from the end, so each word is put in front of the words matched after
        // it.
        matched?.Insert(0, word);
        return matched;
    }

    private static Word FindObjectWord(Word[] meanings, WordType type, bool unknownObjects)
    {
        var word = meanings.FirstOrDefault(w => w.Type == type);
        // Only a word with no noun or adjective meaning becomes a placeholder. A known noun is
        // never read as an unknown adjective.
        if (word == null && unknownObjects && !meanings.Any(w => w.Type == WordType.Noun || w.Type == WordType.Adjective))
        {
            // The id InvalidWord marks the object as unknown. The typed text is kept so the reply
            // can repeat it.
            word = new Word { Type = type, Id = ParserDictionary.InvalidWord, WordBaseForm = meanings[0].WordBaseForm };
        }
        return word;
    }

    private static Word MatchSingleWord(EnglishGrammarTokenType type, int[] allowedIds, Word[] meanings)
    {
        var text = meanings[0].WordBaseForm;
        switch (type)
        {
            case EnglishGrammarTokenType.AnyWord:
                return new Word { Type = WordType.Unknown, WordBaseForm = text };
            case EnglishGrammarTokenType.AnyNumber:
                // Digits only, so "-3" and "2.5" do not count as numbers.
                return text.All(char.IsDigit) ? new Word { Type = WordType.Unknown, WordBaseForm = text } : null;
        }

        // Object, AnyWord and AnyNumber are handled above, so the default arm here only maps
        // HelpTopic.
        var wordType = type switch
        {
            EnglishGrammarTokenType.Verb => WordType.Verb,
            EnglishGrammarTokenType.Preposition => WordType.Preposition,
            EnglishGrammarTokenType.Postposition => WordType.Postposition,
            EnglishGrammarTokenType.Determiner => WordType.Determiner,
            EnglishGrammarTokenType.Helper => WordType.HelperWord,
            _ => WordType.HelpTopic,
        };
        // An empty id list accepts any word of the type.
        return meanings.FirstOrDefault(w => w.Type == wordType && (allowedIds.Length == 0 || allowedIds.Contains(w.Id)));
    }
}

/// <summary>
/// The sentence forms of all verbs.
/// </summary>
public class EnglishGrammarRules
{
    /// <summary>
    /// Rules are kept in the order they were added. That order decides which rule FindMatchingRule
    /// returns.
    /// </summary>
    private readonly Dictionary<int, List<EnglishGrammarRule>> rules = new();

    public void AddRule(int verb, EnglishGrammarTokenType[] tokenTypes)
    {
        var rule = AddRuleForVerb(verb);
        foreach (var tokenType in tokenTypes)
        {
            rule.AddToken(tokenType);
        }
    }

    public EnglishGrammarRule AddRuleForVerb(int verb)
    {
        if (!rules.TryGetValue(verb, out var verbRules))
        {
            rules[verb] = verbRules = new List<EnglishGrammarRule>();
        }

        // Every call adds a new rule, even when the verb already has one with the same tokens.
        var rule = new EnglishGrammarRule(verb);
        verbRules.Add(rule);
        return rule;
    }

    /// <summary>
    /// A verb without any rule, or with an empty one, is a whole sentence on its own.
    /// </summary>
    public bool HasEmptyRule(Word verb) => !rules.TryGetValue(verb.Id, out var verbRules) || verbRules.Any(r => r.IsEmpty);

    /// <summary>
    /// The first rule of the verb that the words (the verb first) match; rules that name known objects
    /// win over rules whose objects are unknown words.
    /// </summary>
    public EnglishGrammarRule FindMatchingRule(Word verb, List<Word[]> words)
    {
        if (!rules.TryGetValue(verb.Id, out var verbRules)) return null;

        // The match starts at word 1 because word 0 is the verb. A reading with unknown objects is
        // used only when no rule matches with known objects.
        return verbRules.FirstOrDefault(r => r.Match(words, 0, 1, false) != null)
            ?? verbRules.FirstOrDefault(r => r.Match(words, 0, 1, true) != null);
    }

    /// <summary>
    /// One word for each matched token, the verb first.
    /// </summary>
    public Word[] ApplyRule(EnglishGrammarRule rule, Word verb, List<Word[]> words)
    {
        // This uses the same order as FindMatchingRule, so the rule is applied with the same
        // reading it was chosen by.
        var matched = rule.Match(words, 0, 1, false) ?? rule.Match(words, 0, 1, true);
        if (matched == null) return null;

        // With the verb in front, token k is at index k + 1.
        matched.Insert(0, verb);
        return matched.ToArray();
    }
}
