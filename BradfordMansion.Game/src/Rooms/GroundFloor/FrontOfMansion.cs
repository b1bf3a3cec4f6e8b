/*
 * Outdoor starting room named by GameInfo.StartroomName. North leads to the gate item, and south
 * and in lead to the mansion door item, with the in exit created closed and locked by combining
 * ExitFlags. Foyer declares its out exit to that door with the same flags.
 */
using BradfordMansion.Game.Items;
using BradfordMansion.Game.Items.GroundFloor;
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Rooms.GroundFloor
{
    public class FrontOfMansion : StorytellerEngine.GameEntities.OutsideRoom
    {
        public FrontOfMansion() : base(nameof(FrontOfMansion))
        {
            ShortDescription = "In front of mansion";
            LongDescription = @"You are standing in front of the Bradford Mansion, the home of the late Lord Bradford.
The large metal gates lead north while to the south stands the main entrance to the mansion. A thick 
rope - probably the doorbell - hangs by the door.";

            Exits.NorthTo<MansionGate>();
            Exits.SouthTo<MansionDoor>();
            Exits.InTo<MansionDoor>(ExitFlags.Closed | ExitFlags.Locked);
        }
    }
}
