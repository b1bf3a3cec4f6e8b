/*
 * Dead-end room reached by the great hall's west passage, and its single east exit leads back. The
 * text is a verbatim string, so its line breaks are kept in the description.
 */
using BradfordMansion.Game.Items;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Rooms.GroundFloor
{
    public class Toilet : StorytellerEngine.GameEntities.InsideRoom
    {
        public Toilet() : base(nameof(Toilet))
        {
            ShortDescription = "The Toilet";
            LongDescription = @"This is the toilet. Not much to describe here really. You see the white 
porcelain toilet, with a fancy marble textured seat on it. A matching white porcelain
sink sits on the wall opposite the door. There is no mirror - but you do notice a rectangular
area on the wall atop the sink that is slightly different colour. Maybe a mirror used
to be there? The only exit it to the east.";

            Exits.EastTo<GreatHall>();
        }
    }
}
