/*
 * Fluent helpers that attach verb handlers to an item and return the same item, so they can be
 * chained directly after a creation call.
 */
using StorytellerEngine.GameEntities;
using StorytellerEngine.Parser.Dictionary;
using System;

namespace StorytellerEngine.GameLibrary.DSL
{
    public static class DSLInlineVerbs
    {
        public static T On<T>(this T item, int verb, Func<bool> action) where T : Item
        {
            item.RegisterVerbHandler(verb, action);
            return item;
        }

        public static T On<T>(this T item, int verb, int preposition, string indirectObjectId, Func<Item, bool> action) where T : Item
        {
            item.RegisterVerbHandler(verb, preposition, indirectObjectId, action);
            return item;
        }

        public static TItem OnUseWithAndOn<TItem, TIndirectItem>(this TItem item, Func<Item, bool> action)
            where TItem : Item
            where TIndirectItem : Item
        {
            // One handler is registered for both "use with" and "use on". The indirect object id
            // is the type name, so it matches items whose id equals that class name, such as
            // spells made by CreateSpell.
            item.RegisterVerbHandler(Verbs.Use, Prepositions.With, typeof(TIndirectItem).Name, action);
            item.RegisterVerbHandler(Verbs.Use, Prepositions.On, typeof(TIndirectItem).Name, action);

            return item;
        }
    }

}
