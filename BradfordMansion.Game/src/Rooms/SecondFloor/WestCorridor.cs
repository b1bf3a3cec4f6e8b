/*
 * Corridor into the west wing with six exits. East leads back to the landing and west and
 * southwest lead to rooms. South goes through the ButlersRoomDoor item, and in and up both go
 * through the TowerDoor item.
 */
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Rooms.SecondFloor
{
    public class WestCorridor : StorytellerEngine.GameEntities.InsideRoom
    {
        public WestCorridor() : base(nameof(WestCorridor))
        {
            ShortDescription = "West corridor";
            // The two signs named in this text belong to the door items targeted by the south, in
            // and up exits below, so the text and those exits must change together.
            LongDescription = @"This is a corridor that leads to the western part of the house. There are no furniture
or decoration here. To the east you see the second floor landing, while to the south you see a closed door (with
a sign that says {white}Butler{} on it). A bedroom
seems to be visible to the west, and the bathroom to the southwest of here. There is also a very sturdy looking door
with the sign {white}The Tower{} written on it. Probably this is where you can go up into the tower.";

            Exits.EastTo<SecondFloorLanding>();
            Exits.WestTo<WestBedroom>();
            Exits.SouthWestTo<BathAndToiletSecondFloor>();
            Exits.SouthTo<Items.SecondFloor.ButlersRoomDoor>();
            Exits.InTo<Items.SecondFloor.TowerDoor>();
            Exits.UpTo<Items.SecondFloor.TowerDoor>();
        }
    }
}
