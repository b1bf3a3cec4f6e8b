/*
 * Like a box but too large: a fixed, silent, closable in-container that starts closed and
 * announces being opened or closed.
 */
namespace StorytellerEngine.GameEntities.CommonItems;

public class Cupboard : InContainer
{
    public Cupboard(string internalId) : base(internalId)
    {
        Flags |= ItemFlags.Fixed | 
                 ItemFlags.Closable | 
                 ItemFlags.TooLarge | 
                 ItemFlags.AnnounceOpenClosed | 
                 ItemFlags.Silent;
        
        SetState(ItemState.Closed);
    }
}
