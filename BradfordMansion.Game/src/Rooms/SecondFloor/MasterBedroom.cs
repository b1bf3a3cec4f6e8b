/*
 * Windowed bedroom with two door items. East goes through MasterBedroomDoor, shared with
 * DressingRoom's west exit. West goes through OtherDoorInMasterBedroom, the sturdier oak door the
 * text mentions.
 */
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Rooms.SecondFloor
{
    public class MasterBedroom : StorytellerEngine.GameEntities.InsideRoomWithWindow
    {
        public MasterBedroom() : base(nameof(MasterBedroom))
        {
            ShortDescription = "Master bedroom";
            LongDescription = @"The master bedroom of Lord Bradford is furnished very simply with a huge bed
and nothing much else, save for a few paintings on the walls. A door leads to the east and another, much stronger
looking oak door to the west.";

            Exits.EastTo<Items.SecondFloor.MasterBedroomDoor>();
            Exits.WestTo<Items.SecondFloor.OtherDoorInMasterBedroom>();
        }
    }
}
