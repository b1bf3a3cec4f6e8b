/*
 * Windowed bedroom at the end of the east corridor, reached by that corridor's north exit. South
 * and out both return to EastCorridor, and the text names that single way out.
 */
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Rooms.SecondFloor
{
    public class EastBedroom : StorytellerEngine.GameEntities.InsideRoomWithWindow
    {
        public EastBedroom() : base(nameof(EastBedroom))
        {
            ShortDescription = "East bedroom";
            LongDescription = @"This bedroom got its name from being on the east side of the house. A bed, 
a large closet, a small bedside table is all that is here. The walls are painted red, and there are a few
paintings hanging on the walls. The only visible exit is to the south, out to the corridor.";

            Exits.SouthTo<EastCorridor>();
            Exits.OutTo<EastCorridor>();
        }
    }
}
