/*
 * Central ground-floor room with six exits, one to each neighbour named in its text. Each target
 * room declares its own exit back here, for example Salon's west exit and Toilet's east exit.
 */
using BradfordMansion.Game.Rooms.SecondFloor;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Rooms.GroundFloor
{
    public class GreatHall : StorytellerEngine.GameEntities.InsideRoom
    {
        public GreatHall() : base(nameof(GreatHall))
        {
            ShortDescription = "The Great Hall";
            LongDescription = @"You are standing in the Great Hall of the mansion. This is where 
                all the festivities took place - balls and receptions, most likely. The interior 
                is decorated with gold coated patterns, with lots of mirrors and a large
                chandelier. There are no furniture in this room. There are several doors here, to
				the northwest, north, northeast, east and 
                southwest. A narrow passage leads west, to what looks like the toilet.";

            // Descriptions and exits are independent, so adding or removing a door means editing
            // both the text and these calls.
            Exits.WestTo<Toilet>();
            Exits.NorthTo<SittingRoom>();
            Exits.NorthEastTo<Library>();
            Exits.EastTo<Salon>();
            Exits.SouthWestTo<Terrace>();
            Exits.NorthWestTo<Foyer>();
        }
    }
}
