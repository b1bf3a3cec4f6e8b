/*
 * A readable prop that clears the Fixed and Silent flags, so take-all considers it and rooms list
 * it.
 */
using System;
using StorytellerEngine.GameLibrary;
using StorytellerEngine.Utils;


namespace StorytellerEngine.GameEntities
{
    public class Book : ReadableProp
    {
        public Book(string internalId) : base(internalId)
        {
            Flags &= ~(ItemFlags.Fixed | ItemFlags.Silent);
        }
    }
}
