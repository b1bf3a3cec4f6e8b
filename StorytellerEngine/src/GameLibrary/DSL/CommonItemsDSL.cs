/*
 * Builds an item of a caller-chosen Item subtype: the creator delegate constructs the object from
 * an id, the short and long descriptions are set on it, and the parsed words are registered
 * together with it through AddItem, whose result is returned. The Bed and Chair helpers pass their
 * own constructors as that delegate.
 */
using System;
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameEntities.CommonItems;

namespace StorytellerEngine.GameLibrary.DSL
{
    public static class CommonItemsDSL
    {
        public static T CreateCommonItem<T>(this GameState state, string sdesc, string ldesc, string[] allWords, Func<string, T> creator) where T : Item
        {
            // With no id given, the short description is used as the id candidate and gets a
            // numeric suffix if that id is already taken.
            return CreateCommonItem(state, state.CreateUniqueInternalId(sdesc), sdesc, ldesc, allWords, creator);
        }
        public static T CreateCommonItem<T>(this GameState state, string internalId, string sdesc, string ldesc, string[] allWords, Func<string, T> creator) where T : Item
        {
            var words = DSL.ParseNounsAndAdjectives(state, allWords);
            var item = creator(internalId);

            item.ShortDescription = sdesc;
            item.LongDescription = ldesc;

            return state.AddItem(item, words);
        }

        public static Bed CreateBed(this GameState state, string internalId, string sdesc, string ldesc, params string[] allWords)
        {
            return state.CreateCommonItem(internalId, sdesc, ldesc, allWords, id => new Bed(id));
        }

        public static Chair CreateChair(this GameState state, string internalId, string sdesc, string ldesc, params string[] allWords)
        {
            return state.CreateCommonItem(internalId, sdesc, ldesc, allWords, id => new Chair(id));
        }
    }
}
