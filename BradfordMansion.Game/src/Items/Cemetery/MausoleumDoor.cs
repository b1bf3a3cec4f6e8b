/*
 * Defines the mausoleum door, locked with no key assigned, which can only be opened by forcing it
 * with the crowbar. Opening it while locked, or forcing it by hand, prints a hint. ForceWith with
 * the Crowbar clears both Closed and Locked and awards 1 point. Closing is always refused, so the
 * door stays open once forced.
 */
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.Utils;

namespace BradfordMansion.Game.Items.Cemetery;

[Words("huge mausoleum stone,door slab")]
public class MausoleumDoor : Door
{
    public MausoleumDoor() : base(nameof(MausoleumDoor))
    {
        ShortDescription = "mausoleum door";

        LongDescription = @"The mausoleum door is actually a large slab of stone that turns on 
                hinges. Looks really heavy.";

        // No MyKey is set, unlike the wine cellar door, so nothing in this class unlocks it except
        // ForceWith.
        IsClosed();
        IsLockable();
        IsLocked();
    }

    protected override bool OnOpen()
    {
        if (HasState(ItemState.Locked))
        {
            Say(TheDesc.Capitalize() + " appears to be stuck and does not move. Maybe try forcing it somehow?");
            return true;
        }

        return base.OnOpen();
    }

    protected override bool OnClose()
    {
        if (HasState(ItemState.Closed))
        {
            Say(TheDesc.Capitalize() + " is already closed.");
        }
        else
        {
            Say($"No need to close {TheDesc}, it was pretty difficult to open in the first place.");
        }

        return true;
    }

    protected override bool OnForce()
    {
        if (HasState(ItemState.Closed))
        {
            Say($"You try to force {TheDesc} open, but it is too heavy to move. Maybe use something to force it with?");
        }
        else
        {
            Say(TheDesc.Capitalize() + " is already open and does not require further forcing.");
        }

        return true;
    }

    /// <summary>
    /// ForceWith is public and does the work, and this override always reports the action as
    /// handled.
    /// </summary>
    protected override bool OnForceWith(Item indirectObject)
    {
        ForceWith(indirectObject);
        return true;
    }

    public void ForceWith(Item indirectObject)
    {
        if (HasState(ItemState.Closed))
        {
            if (indirectObject is Garden.Crowbar)
            {
                Say($"You put your weight into it and use the {indirectObject.TheDesc} to force {TheDesc} open. Now you can go in the mausoleum.");
                GameState.AddScore(1);
                // After Closed is cleared the branch above is never taken again, since OnClose
                // never closes the door, so the point is awarded once.
                UnsetState(ItemState.Closed | ItemState.Locked);
            }
            else
            {
                Say($"It would seem {indirectObject.TheDesc} cannot be used to force {TheDesc} open.");
            }
        }
        else
        {
            Say(TheDesc.Capitalize() + " does not require forcing any longer, it is already open.");
        }
    }
}
