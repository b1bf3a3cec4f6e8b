/*
 * Workshop room whose north and east exits pair with the kitchen's south exit and the terrace's
 * west exit. Together with the foyer and dining hall, these links form a ring back to the kitchen.
 */
using BradfordMansion.Game.Items;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Rooms.GroundFloor
{
    public class Workshop : StorytellerEngine.GameEntities.InsideRoom
    {
        public Workshop() : base(nameof(Workshop))
        {
            ShortDescription = "The Workshop";
            LongDescription = @"The workshop has large tabletops to perform various tasks. The walls are
				filled with shelves and racks that serve to store various tools. There is also a circuit
				breaker box on the wall. You see two exits, to the north and to the east.";

            Exits.NorthTo<Kitchen>();
            Exits.EastTo<Terrace>();
        }
    }
}
