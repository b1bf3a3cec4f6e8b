/*
 * Dead-end room off the kitchen. Its single northeast exit is the reverse of the kitchen's
 * southwest exit, so both must change together if the link moves.
 */
using BradfordMansion.Game.Items;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Rooms.GroundFloor
{
    public class MaidsRoom : StorytellerEngine.GameEntities.InsideRoom
    {
        public MaidsRoom() : base(nameof(MaidsRoom))
        {
            ShortDescription = "Maid's Room";
            LongDescription = @"You are in the maid's room. This room is very simple,
all white walls and a very small window. There is a bed, a bedside table and a large
cupboard. The only exit is to the northeast.";

            Exits.NorthEastTo<Kitchen>();
        }
    }
}
