/*
 * Outdoor room at the garden's east end. Both the in and east exits go through the ShedDoor item
 * rather than straight to a room, and west leads back to the garden.
 */
using BradfordMansion.Game.Items.Garden;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Rooms.Garden
{
    public class FrontOfShed : StorytellerEngine.GameEntities.OutsideRoom
    {
        public FrontOfShed() : base(nameof(FrontOfShed))
        {
            ShortDescription = "Front of shed";
            LongDescription = @"You are standing at the east end of the garden, by the shed.
The main garden lies to the west of here.";

            Exits.InTo<ShedDoor>();
            Exits.EastTo<ShedDoor>();
            Exits.WestTo<Garden>();
        }
    }
}
