/*
 * Defines the shed door as a closed, locked door keyed to the small copper key.
 */
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.Garden;

[Words("wooden wood solid shed,door")]
public class ShedDoor : Door
{
    public ShedDoor() : base("ShedDoor")
    {
        ShortDescription = "wooden door";
        LongDescription = "The shed's door is a solid wooden door.";

        IsClosed();
        IsLockable();
        IsLocked();
        SetMyKey<ShedDoorKey>();
    }

    protected override bool OnOpen()
    {
        // FoundShed is recorded only while GivenShedKey is unset, so trying the door after
        // receiving the key no longer sets it. The base open handling runs either way.
        if (!GameState.HasGameFlag("GivenShedKey"))
        {
            GameState.SetGameFlag("FoundShed");
        }

        return base.OnOpen();
    }
}
