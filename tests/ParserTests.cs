/*
 * Tests the parser's dictionary, its word ids, and how typed text becomes a command. One test uses
 * ParserDictionary directly. The rest create a Session first, after which GameContext.Instance and
 * the static word-id fields of Verbs, Prepositions, Postpositions and HelperWords are used.
 * Describe turns a ParsedCommand back into a compact string, so each grammar case is one line of
 * data.
 */
using System.Reflection;
using BradfordMansion.Game.Items.Garden;
using StorytellerEngine;
using StorytellerEngine.GameEntities;
using StorytellerEngine.Parser;
using StorytellerEngine.Parser.Dictionary;
using Xunit;

namespace BradfordMansion.Tests;

public class ParserTests
{
    [Fact]
    public void Dictionary_GivesAWordTheSameIdEveryTime_AndAnIdForEachOfItsKinds()
    {
        var dictionary = new ParserDictionary();
        var noun = dictionary.AddNoun("toilet");
        var adjective = dictionary.AddAdjective("toilet");
        var verb = dictionary.RegisterVerb("use");

        // Lookup ignores case: "Toilet" gets the same noun id as "toilet".
        Assert.Equal(noun, dictionary.AddNoun("Toilet"));
        // Registering an alias returns the id of the verb it aliases.
        Assert.Equal(verb, dictionary.RegisterVerbAlias("employ", verb));
        // The same text registered as a noun and as an adjective gets two ids.
        Assert.NotEqual(noun, adjective);
        Assert.All(new[] { noun, adjective, verb }, id => Assert.True(id > 0 && id != ParserDictionary.InvalidWord));
        // FindAll returns every kind the word is known as, here the noun first and then the
        // adjective.
        Assert.Equal(new[] { (WordType.Noun, noun), (WordType.Adjective, adjective) }, dictionary.FindAll("toilet").Select(w => (w.Type, w.Id)));
    }

    [Fact]
    public void WordIds_AreValidDistinctAndKeptWhenTheEngineIsCreatedAgain()
    {
        // The first Session fills the word-id fields; creating a second must leave every id, and
        // the id of "glass", unchanged.
        new Session();
        var ids = WordIdFields().Select(f => (int)f.GetValue(null)!).ToArray();
        var glass = WordId("glass", WordType.Noun);

        new Session();

        Assert.Equal(ids, WordIdFields().Select(f => (int)f.GetValue(null)!));
        Assert.Equal(glass, WordId("glass", WordType.Noun));
        Assert.All(ids, id => Assert.True(id > 0 && id != ParserDictionary.InvalidWord));
        // No two fields across the four word classes share an id.
        Assert.Equal(ids.Length, ids.Distinct().Count());
    }

    /// <summary>
    /// Each case gives the input and the Describe form of its parse. In "turn dial left to 14", To
    /// is the indirect preposition, Left the verb parameter and 14 the argument. "take unicorn"
    /// parses with an object whose word is unknown, while "take", "dance" and "glass" alone do not
    /// parse.
    /// </summary>
    [Theory]
    // objects with adjectives, determiners dropped, a preposition after the object
    [InlineData("put the wine glass on the glass table", "Put [wine glass] iprep:On [glass table]")]
    // a preposition before the object; "light" is a noun and here an adjective
    [InlineData("turn on the light switch", "Turn prep:On [light switch]")]
    [InlineData("turn lightswitch off", "Turn [lightswitch] iprep:Off")]
    // "toilet" is the toilet's noun and the toilet seat's adjective
    [InlineData("examine toilet seat", "Examine [toilet seat]")]
    // "up" is a postposition and a verb
    [InlineData("pick up glass", "Pick post:Up [glass]")]
    [InlineData("up", "Up")]
    // verbs without rules
    [InlineData("inventory", "Inventory")]
    [InlineData("take all", "Take det:All")]
    [InlineData("enter 924811 on keypad", "Enter prep:On [keypad] arg:924811")]
    [InlineData("turn dial left to 14", "Turn [dial] iprep:To param:Left arg:14")]
    [InlineData("save game1", "Save arg:game1")]
    [InlineData("take unicorn", "Take [?]")]
    [InlineData("take", "not understood")]
    [InlineData("dance", "not understood")]
    [InlineData("glass", "not understood")]
    [InlineData("turn dial left to fourteen", "not understood")]
    public void Parse_MatchesTheVerbsGrammarRules(string input, string expected)
    {
        new Session();

        // Parse gets the context explicitly; GameContext.Instance is the one the Session just set
        // up.
        var command = GameContext.Instance.Parser.Parse(GameContext.Instance, input);

        Assert.Equal(expected, Describe(command, input));
    }

    [Fact]
    public void IsVerb_IsTheVerbWithoutAPrepositionBeforeOrAfterTheObject()
    {
        new Session();

        // IsVerb(v) matches only when neither preposition is set; IsVerb(v, p) also requires the
        // preposition before the object to be p.
        Assert.True(new CommandContext { Verb = Verbs.Sit }.IsVerb(Verbs.Sit));
        Assert.False(new CommandContext { Verb = Verbs.Sit, Preposition = Prepositions.On }.IsVerb(Verbs.Sit));
        Assert.False(new CommandContext { Verb = Verbs.Cast, IndirectPreposition = Prepositions.On }.IsVerb(Verbs.Cast));
        Assert.True(new CommandContext { Verb = Verbs.Sit, Preposition = Prepositions.On }.IsVerb(Verbs.Sit, Prepositions.On));
        Assert.False(new CommandContext { Verb = Verbs.Sit, Preposition = Prepositions.In }.IsVerb(Verbs.Sit, Prepositions.On));
    }

    [Theory]
    [InlineData("dance", "I didn't really get that.")]
    [InlineData("take unicorn", "I don't see that here.")]
    public void Play_AnswersWhatItCannotDo(string command, string answer)
    {
        // A fresh session gives different answers to an unknown verb and to an unknown object.
        Assert.Contains(answer, new Session().Play(command));
    }

    [Fact]
    public void HandlerCodes_ReachTheHandlersItemsRegistered()
    {
        var session = new Session();
        session.Play("pull rope", "look", "s", "se", "w");
        // Registers a "look under" handler on the seat; it returns true, and its text is then the
        // whole answer.
        session.State.Find<Item>("ToiletSeat")!.RegisterVerbHandler(Verbs.Look, Prepositions.Under, () =>
        {
            session.Engine.Say("Nothing under the seat.");
            return true;
        });

        Assert.Contains("It would be inappropriate to use someone else's toilet", session.Play("use toilet"));
        // "toilet seat" gets only the generic request to be more specific, unlike "toilet".
        Assert.Equal("You will have to be more specific.", session.Play("use toilet seat"));
        Assert.Equal("Nothing under the seat.", session.Play("look under toilet seat"));

        session.State.PutPlayerInLocation("FrontOfMausoleum");
        session.State.Player.AddContent(session.State.Find<Crowbar>()!);
        Assert.Contains("force the mausoleum door open", session.Play("use crowbar on mausoleum door"));

        // A handler that returns false leaves the command to the default handling, so the crowbar
        // is still dropped.
        session.State.Find<Crowbar>()!.RegisterVerbHandler(Verbs.Drop, () => false);
        Assert.Contains("You drop the crowbar.", session.Play("drop crowbar"));
    }

    [Fact]
    public void WhichOne_TheAnswerCompletesTheCommand_OrIsPlayedAsACommand()
    {
        var session = new Session();
        // Takes the glass and walks to the room with the three paintings.
        session.Play("pull rope", "look", "s", "se", "e", "take glass", "w", "nw", "w");
        const string question = "Which do you mean, the large painting, the medium painting or the small painting?";

        Assert.Equal(question, session.Play("examine painting"));
        // A bare adjective answers the question and completes the pending examine.
        Assert.StartsWith("The large painting depicts the building of a house.", session.Play("large"));

        Assert.Equal(question, session.Play("put glass on painting"));
        // The answer also completes a two-object command by filling in the ambiguous object.
        Assert.StartsWith("You cannot put the wine glass onto the small painting.", session.Play("small"));

        Assert.Equal(question, session.Play("examine painting"));
        // A word that names no candidate is played as a new command, so e moves to the Foyer.
        Assert.StartsWith("#Foyer", session.Play("e"));

        // With several commands, Play returns all output joined by newlines, so the question is
        // the last line.
        Assert.Equal(question, session.Play("w", "examine painting").Split('\n').Last());
        session.Play("restart");
        // restart is not taken as an answer; it asks for confirmation, and yes shows the
        // introduction again.
        Assert.Contains("# Introduction", session.Play("yes"));
    }

    /// <summary>
    /// All public fields of the four word classes, each read as an int id.
    /// </summary>
    private static IEnumerable<FieldInfo> WordIdFields() =>
        new[] { typeof(Verbs), typeof(Prepositions), typeof(Postpositions), typeof(HelperWords) }.SelectMany(t => t.GetFields());

    /// <summary>
    /// Exactly one entry of that kind must exist for the text.
    /// </summary>
    private static int WordId(string text, WordType type) => GameContext.Instance.Dictionary.FindAll(text).Single(w => w.Type == type).Id;

    /// <summary>
    /// The command in words: the verb, then the filled fields; objects in brackets, unknown object words as "?".
    /// </summary>
    private static string Describe(ParsedCommand command, string input)
    {
        // A null command means the parser did not understand the input.
        if (command == null) return "not understood";

        var parts = new List<string> { Name(typeof(Verbs), command.Verb) };
        // Skips null and 0, so unset fields add no label.
        void Add(string label, Type ids, int? id)
        {
            if (id.HasValue && id != 0) parts.Add(label + Name(ids, id.Value));
        }
        // Maps each adjective id, then the noun id, back to the first input token with that id, or
        // "?" if none has it. For example, "the wine glass" becomes [wine glass], and "unicorn",
        // which is not in the dictionary, becomes [?].
        string Words(ParsedObjectReference reference) => "[" + string.Join(" ", reference.Adjectives.Append(reference.Noun!.Value).Select(id =>
            input.Split(' ').FirstOrDefault(token => GameContext.Instance.Dictionary.FindAll(token).Any(w => w.Id == id)) ?? "?")) + "]";

        Add("post:", typeof(Postpositions), command.Postposition);
        Add("prep:", typeof(Prepositions), command.Preposition);
        if (command.DirectObject != null) parts.Add(Words(command.DirectObject));
        Add("iprep:", typeof(Prepositions), command.IndirectPreposition);
        if (command.IndirectObject != null) parts.Add(Words(command.IndirectObject));
        Add("det:", typeof(HelperWords), command.Determiner);
        Add("param:", typeof(HelperWords), command.VerbParameter);
        if (command.Arg != null) parts.Add("arg:" + command.Arg);
        return string.Join(" ", parts);
    }

    /// <summary>
    /// Finds the field whose value equals the id, e.g. Put in Verbs; an id with no field is printed
    /// as its number.
    /// </summary>
    private static string Name(Type ids, int id) => ids.GetFields().FirstOrDefault(f => (int)f.GetValue(null)! == id)?.Name ?? id.ToString();
}
