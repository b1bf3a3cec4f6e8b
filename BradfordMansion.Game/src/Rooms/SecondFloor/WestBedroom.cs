/*
 * Windowed bedroom off the west corridor, mirroring EastBedroom. East and out both return to
 * WestCorridor, whose west exit leads in, and the text repeats the east bedroom's apart from the
 * side named.
 */
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Rooms.SecondFloor
{
    public class WestBedroom : StorytellerEngine.GameEntities.InsideRoomWithWindow
    {
        public WestBedroom() : base(nameof(WestBedroom))
        {
            ShortDescription = "West bedroom";
            LongDescription = @"This bedroom got its name from being on the west side of the house. A bed, 
a large closet, a small bedside table is all that is here. The walls are painted red, and there are a few
paintings hanging on the walls. The only visible exit is to the east, out to the corridor.";

            Exits.EastTo<WestCorridor>();
            Exits.OutTo<WestCorridor>();
        }
    }
}
