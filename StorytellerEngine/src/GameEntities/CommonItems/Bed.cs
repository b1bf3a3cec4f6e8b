/*
 * A fixed, too-heavy bed that holds things on it and allows things under it; it can be lain on or
 * in, or sat on, but not sat in or carried.
 */
using StorytellerEngine.GameEntities.AbstractItems;

namespace StorytellerEngine.GameEntities.CommonItems;

public class Bed : Furniture
{
    public Bed(string internalId)
        : base(internalId)
    {
        Flags &= ~(ItemFlags.Movable | ItemFlags.InContainer);
        Flags |= ItemFlags.Fixed | 
                 ItemFlags.TooHeavy | 
                 ItemFlags.OnContainer |
                 ItemFlags.AllowUnderContainer |
                 ItemFlags.LieOn |
                 ItemFlags.LieIn |
                 ItemFlags.SitOn;
    }
}
