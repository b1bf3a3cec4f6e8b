/*
 * Library room with two exits: west to the sitting room and southwest to the great hall. These
 * match SittingRoom's east exit and GreatHall's northeast exit back here.
 */
using BradfordMansion.Game.Items;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Rooms.GroundFloor
{
    public class Library : StorytellerEngine.GameEntities.InsideRoom
    {
        public Library() : base(nameof(Library))
        {
            ShortDescription = "The Library";
            LongDescription = @"The mansion library is filled with shelves on all walls,
				and those shelves are filled with books upon books upon books. There is
				also a small notice board beside the west exit. Another passage leads southwest.";

            Exits.WestTo<SittingRoom>();
            Exits.SouthWestTo<GreatHall>();
        }
    }
}
