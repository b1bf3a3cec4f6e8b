/*
 * Hub of the second floor with five exits, where down returns to the Foyer. Foyer's CanLeave
 * guards only leaving the foyer upward, and this class adds no check of its own. The way down
 * therefore depends only on the base room's rules.
 */
using BradfordMansion.Game.Rooms.GroundFloor;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Rooms.SecondFloor
{
    public class SecondFloorLanding : StorytellerEngine.GameEntities.InsideRoom
    {
        public SecondFloorLanding() : base(nameof(SecondFloorLanding))
        {
            ShortDescription = "Second floor landing";
            LongDescription = @"The main stairs lead to this landing, which is the central point of the second floor of the
mansion. Looking down you see the foyer. Corridors lead east and west, and there are two rooms, one to the north and
one to the south.";

            Exits.DownTo<Foyer>();
            Exits.WestTo<WestCorridor>();
            Exits.EastTo<EastCorridor>();
            Exits.SouthTo<MusicRoom>();
            Exits.NorthTo<DressingRoom>();
        }
    }
}
