/*
 * The main entrance double door, configured as lockable and starting both closed and locked.
 */
using BradfordMansion.Game.Rooms.GroundFloor;
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;
namespace BradfordMansion.Game.Items;

[Words("thick double mansion main, entrance door")]
public class MansionDoor : Door {
    public MansionDoor() : base(nameof(MansionDoor)) {
        ShortDescription = @"mansion door";
        LongDescription = @"Thick wooden double doors that lead in and out of the mansion. A rope
				hangs near the door - your best guess it is the doorbell.";
        // Lockable is declared alongside Closed and Locked so the door begins the game shut and
        // locked.
        IsLockable();
        IsClosed();
        IsLocked();
    }
}
