/*
 * A locked wooden butler door that records it has been noticed. Looking at it, opening it or
 * unlocking it sets the ButlerDoorFound game flag before the base door behaviour runs.
 */
using BradfordMansion.Game.Rooms.SecondFloor;
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;
using static StorytellerEngine.Utils.StringExtensions;
namespace BradfordMansion.Game.Items.SecondFloor;

[Words("wood wooden simple butler's butler room, door")]
public class ButlersRoomDoor : Door {
    public ButlersRoomDoor() : base(nameof(ButlersRoomDoor)) {
        ShortDescription = @"wooden door";
        LongDescription = @"A simple wooden door with the text {white}Butler{} written on
a sign and attaced to the door.";
        IsClosed();
        IsLockable();
        IsLocked();
    }

    /// <summary>
    /// The flag is set before base.OnOpen, so even a failed attempt on the locked door counts as
    /// finding it.
    /// </summary>
    protected override bool OnOpen() {
        GameState.SetGameFlag("ButlerDoorFound");
        return base.OnOpen();
    }

    protected override bool OnUnlock() {
        GameState.SetGameFlag("ButlerDoorFound");
        return base.OnUnlock();
    }

    /// <summary>
    /// As with the plain unlock, the flag is set whatever key is tried and whether or not the
    /// unlock succeeds.
    /// </summary>
    protected override bool OnUnlockWith(Item withObject) {
        GameState.SetGameFlag("ButlerDoorFound");
        return base.OnUnlockWith(withObject);
    }

    protected override bool OnLookAt() {
        GameState.SetGameFlag("ButlerDoorFound");
        return base.OnLookAt();
    }
}
