/*
 * A box that can additionally be locked.
 */
namespace StorytellerEngine.GameEntities.CommonItems;

public class LockBox : Box
{
    public LockBox(string internalId) : base(internalId)
    {
        Flags |= ItemFlags.Lockable;
    }
}
