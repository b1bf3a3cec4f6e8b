/*
 * Corridor linking the landing to the east wing. It leads west back to the landing, north to
 * EastBedroom and south to Gallery, and each of those declares its own exit back here.
 */
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Rooms.SecondFloor
{
    public class EastCorridor : StorytellerEngine.GameEntities.InsideRoom
    {
        public EastCorridor() : base(nameof(EastCorridor))
        {
            ShortDescription = "East corridor";
            LongDescription = @"This is a wide corridor that leads into the eastern part of the house. To the west
you see the second floor landing. To the north these seems to be a bedroom, and a room with paintings on the walls
lies to the south of here.";

            Exits.WestTo<SecondFloorLanding>();
            Exits.SouthTo<Gallery>();
            Exits.NorthTo<EastBedroom>();
        }
    }
}
