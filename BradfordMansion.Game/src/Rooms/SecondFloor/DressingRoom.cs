/*
 * Windowed room north of the landing, and its south exit pairs with the landing's north exit. West
 * goes through the MasterBedroomDoor item that MasterBedroom's east exit also targets.
 */
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Rooms.SecondFloor
{
    public class DressingRoom : StorytellerEngine.GameEntities.InsideRoomWithWindow
    {
        public DressingRoom() : base(nameof(DressingRoom))
        {
            ShortDescription = "Dressing room";
            LongDescription = @"This is the dressing room, probably of the late Lord. It has a 
large closet and a dressing table in here. A door leads west (to what is probably the master bedroom) and the second
floor landing is to the south.";

            Exits.SouthTo<SecondFloorLanding>();
            Exits.WestTo<Items.SecondFloor.MasterBedroomDoor>();
        }
    }
}
