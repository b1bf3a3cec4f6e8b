using StorytellerEngine.GameEntities.AbstractItems;

namespace StorytellerEngine.GameEntities.CommonItems;

public class Chair : Furniture
{
    public Chair(string internalId)
        : base(internalId)
    {
        Flags &= ~ItemFlags.Movable;
        Flags |= ItemFlags.Fixed | 
                 ItemFlags.TooLarge | 
                 ItemFlags.FitsActor | 
                 ItemFlags.OnContainer | 
                 ItemFlags.AllowUnderContainer |
                 ItemFlags.SitOn;

        // Chairs default to sitting "on". MakeSitIntoChair switches this after construction.
        MakeSitOntoChair();
    }

    /// <summary>
    /// Makes this chair into a chair with feet, which means one will sit "on" (as opposed to "in") the chair. 
    /// </summary>
    public void MakeSitOntoChair()
    {
        // Each variant keeps SitOn with OnContainer, or SitIn with InContainer, and never both
        // pairs.
        Flags &= ~(ItemFlags.SitIn | ItemFlags.InContainer);
        Flags |= ItemFlags.OnContainer | ItemFlags.SitOn;
    }

    /// <summary>
    /// Makes this chair into a chair without feet, which means one will sit "in" (as opposed to "on") the chair.
    /// </summary>
    public void MakeSitIntoChair()
    {
        Flags &= ~(ItemFlags.SitOn | ItemFlags.OnContainer);
        Flags |= ItemFlags.InContainer | ItemFlags.SitIn;
    }
}
