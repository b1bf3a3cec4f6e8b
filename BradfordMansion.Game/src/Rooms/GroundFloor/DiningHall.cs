/*
 * Ground-floor room that sets its descriptions and two exits: east to the foyer and south to the
 * kitchen. Each room declares only its own side of a link, so the matching west and north exits
 * back here are declared in Foyer and Kitchen.
 */
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Rooms.GroundFloor
{
    public class DiningHall : StorytellerEngine.GameEntities.InsideRoom
    {
        public DiningHall() : base(nameof(DiningHall))
        {
            ShortDescription = "Dining Hall";
            LongDescription = @"You are in the dining hall of the mansion. The hall is quite large, 
                and could probably accomodate a large number of guests. The table can sit at least 20 
                people. However, there is only one chair by the table. Near the wall there is a
				glass cabinet and the walls are lined with paintings. A door leads to the south and another
				to the east.";

            Exits.EastTo<Foyer>();
            Exits.SouthTo<Kitchen>();
        }
    }
}
