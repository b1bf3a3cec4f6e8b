/*
 * Creation helpers that build items, props, containers, spells and rooms and register them with a
 * GameState. Each item path turns its word strings into ItemWords through ParseNounsAndAdjectives,
 * which hands the words to the game via AddWords, and then passes the item and those words to
 * AddItem. Overloads without an id derive one from the short description through
 * CreateUniqueInternalId, so the resulting id depends on which ids already exist at the time of
 * the call.
 */
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameEntities.Abilities;
using StorytellerEngine.Parser.Dictionary;
using System;
using System.Linq;

namespace StorytellerEngine.GameLibrary.DSL;

/// <summary>
/// Extension methods for making it easier to create items.
/// </summary>
public static class DSL
{
    public static readonly string EmptyWords = "";
    public static readonly string Quote = "\"";

    /// <summary>
    /// Create a new item using the supplied words.
    /// </summary>
    public static T CreateItem<T>(this GameState state) where T : Item, new()
    {
        // The cast selects the params overload with a null array, which makes that overload read
        // the words from the type's WordsAttribute.
        return state.CreateItem<T>((string[])null);
    }

    /// <summary>
    /// Create a new item using the supplied words.
    /// </summary>
    public static T CreateItem<T>(this GameState state, params string[] allWords) where T : Item, new()
    {
        var item = new T();

        return state.CreateItem(item, allWords);
    }

    public static T CreateSpell<T>(this GameState state, Func<string, T> creation)
        where T : Spell
    {
        var name = typeof(T).Name;
        // The spell's id is its class name, so a second spell of the same class gets the same id.
        var spell = creation(name);

        // Passing null words makes CreateItem take the words from the spell class's
        // WordsAttribute.
        return state.CreateItem(spell, null);
    }

    /// <summary>
    /// Create a new item using the supplied words.
    /// If words are not supplied, attempt to extract them from the item itself.
    /// </summary>
    public static T CreateItem<T>(this GameState state, T item, params string[] allWords) where T : Item
    {
        // Null and empty arrays both fall back to attributes. A class marked Empty yields an empty
        // array, which passes the null check and produces no words. A class with no WordsAttribute
        // throws.
        if (allWords == null || allWords.Length == 0)
        {
            allWords = WordsAttribute.GetWords(item);

            if (allWords == null)
            {
                throw new InvalidOperationException("Could not determine words for object!");
            }
        }

        var words = ParseNounsAndAdjectives(state, allWords);

        return state.AddItem(item, words);
    }

    public static Item CreateSimpleItem(this GameState state, string sdesc, string ldesc, params string[] allWords)
    {
        return state.CreateItemWithId(state.CreateUniqueInternalId(sdesc), sdesc, ldesc, allWords);
    }

    public static Item CreateItemWithId(this GameState game, string internalId, string sdesc, string ldesc, params string[] allWords)
    {
        var words = ParseNounsAndAdjectives(game, allWords);

        var item = new Item(internalId) { ShortDescription = sdesc, LongDescription = ldesc };

        return game.AddItem(item, words);
    }

    public static T CreateRoom<T>(this GameState state) where T : Room, new()
    {
        var room = new T();

        return state.AddRoom(room);
    }

    public static ReadableProp CreateReadableProp(this GameState state, string sdesc, string ldesc, string readdesc, params string[] words)
    {
        return state.CreateReadableProp(state.CreateUniqueInternalId(sdesc), sdesc, ldesc, readdesc, words);
    }

    public static ReadableProp CreateReadableProp(this GameState state, string internalId, string sdesc, string ldesc, string readdesc, params string[] words)
    {
        var wordDict = ParseNounsAndAdjectives(state, words);
        return state.AddItem(new ReadableProp(internalId) { ShortDescription = sdesc, LongDescription = ldesc, ReadDescription = readdesc }, wordDict);
    }

    public static Prop CreateProp(this GameState state, string sdesc, string ldesc, params string[] allWords)
    {
        return state.CreatePropWithId(state.CreateUniqueInternalId(sdesc), sdesc, ldesc, allWords);
    }

    public static Prop CreatePropWithId(this GameState state, string internalId, string sdesc, string ldesc, params string[] allWords)
    {
        var words = ParseNounsAndAdjectives(state, allWords);
        return state.AddItem(new Prop(internalId) { ShortDescription = sdesc, LongDescription = ldesc }, words);
    }

    public static Container CreateContainer(this GameState state, string sdesc, string ldesc, params string[] allWords)
    {
        return state.CreateContainerWithId(state.CreateUniqueInternalId(sdesc), sdesc, ldesc, allWords);
    }

    public static Container CreateContainerWithId(this GameState state, string internalId, string sdesc, string ldesc, params string[] allWords)
    {
        var words = ParseNounsAndAdjectives(state, allWords);

        return state.AddItem(new Container(internalId) { ShortDescription = sdesc, LongDescription = ldesc }, words);
    }

    /// <summary>
    /// Gets an array of Nouns and Adjectives from a list of words.
    /// </summary>
    /// <remarks>Input words should follow form ["noun nouns nouns", "adjective adjectives adjectives"].
    /// Both adjectives and nouns are optional.</remarks>
    /// <param name="allWords">array of strings with noun/adjective information.</param>
    /// <returns>Array of item words.</returns>
    internal static ItemWords[] ParseNounsAndAdjectives(GameState game, string[] allWords)
    {
        // Null input gives null rather than an empty array, and callers pass that null on to
        // AddItem or assign it to Words.
        if (allWords == null)
        {
            return null;
        }

        // Blank entries are dropped, and each remaining entry is trimmed and becomes exactly one
        // ItemWords.
        return allWords
            .Where(w => w.Trim().Length > 0)
            .Select(w => ProcessWords(w.Trim()))
            .ToArray();

        ItemWords ProcessWords(string words)
        {
            // Example: "old brass, lamp lantern" splits at the comma into the adjectives old and
            // brass and the nouns lamp and lantern. "lamp lantern" alone gives only nouns. Because
            // empty parts are removed, ", lamp" also counts as nouns only. Anything after a second
            // comma is ignored.
            var parts = words.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string[] adjectives;
            string[] nouns;

            if (parts.Length == 1)
            {
                adjectives = new string[0];
                nouns = parts[0].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            }
            else
            {
                adjectives = parts[0].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                nouns = parts[1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            }

            // The split nouns and adjectives go to the game state, which returns the ItemWords
            // entry for this one definition string.
            return game.AddWords(nouns, adjectives);
        }
    }
}
