using System;

namespace StorytellerEngine.GameEntities
{
    /// <summary>
    /// A prop is a description-only item that is used to add more description elements to a location
    /// </summary>
    public class Prop : Item
    {
        public Prop(string internalId) : base(internalId)
        {
            // Assigns instead of combining, so any flags set by Item's constructor are replaced.
            Flags = ItemFlags.Fixed | ItemFlags.Silent;
        }


    }
}
