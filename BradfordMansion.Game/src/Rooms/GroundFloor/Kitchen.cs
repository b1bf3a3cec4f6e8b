/*
 * Kitchen room with five exits. North, east, south and southwest lead to rooms, and down goes
 * through the CellarTrapdoor item, which the text presents as the trapdoor on the floor.
 */
using BradfordMansion.Game.Items;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Rooms.GroundFloor
{
    public class Kitchen : StorytellerEngine.GameEntities.InsideRoom
    {
        public Kitchen() : base(nameof(Kitchen))
        {
            ShortDescription = "Kitchen";
            LongDescription = @"The Bradford Mansion kitchen. It looks like a pretty standard kitchen,
				although it is quite large by kitchen standards. Cupboard, sink, drawer, has everything.
				There are an awful lot of exits here as well, to the north, east, south and southwest.
				There is also a trapdoor on the floor.";

            Exits.NorthTo<DiningHall>();
            Exits.EastTo<Pantry>();
            Exits.SouthTo<Workshop>();
            Exits.SouthWestTo<MaidsRoom>();
            // Unlike the other exits here, this one targets an item, not a room.
            Exits.DownTo<CellarTrapdoor>();
        }
    }
}
