/*
 * Dead-end room reached from the kitchen's east exit. Its only declared exit, west, returns there,
 * and the text likewise names a single door.
 */
using BradfordMansion.Game.Items;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Rooms.GroundFloor
{
    public class Pantry : StorytellerEngine.GameEntities.InsideRoom
    {
        public Pantry() : base(nameof(Pantry))
        {
            ShortDescription = "The Pantry";
            LongDescription = @"The pantry is quite small, with all calls measuring just over a
				meter in length. The door is on the west side, while all other three walls are
				covered in shelves.";

            Exits.WestTo<Kitchen>();
        }
    }
}
