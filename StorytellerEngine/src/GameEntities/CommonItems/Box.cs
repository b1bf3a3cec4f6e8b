/*
 * A fixed, silent, closable box that announces being opened or closed and starts closed.
 */
namespace StorytellerEngine.GameEntities.CommonItems;

public class Box : InContainer
{
    public Box(string internalId) : base(internalId)
    {
        Flags |= ItemFlags.Fixed | 
                 ItemFlags.Closable | 
                 ItemFlags.AnnounceOpenClosed | 
                 ItemFlags.Silent;

        SetState(ItemState.Closed);
    }
}
