/*
 * Dead-end room off the great hall whose only exit, west, pairs with the hall's east exit. The
 * long description is a verbatim string, so the leading spaces on each continuation line end up
 * inside the text.
 */
using BradfordMansion.Game.Items;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Rooms.GroundFloor
{
    public class Salon : StorytellerEngine.GameEntities.InsideRoom
    {
        public Salon() : base(nameof(Salon))
        {
            ShortDescription = "The Salon";
            LongDescription = @"The salon smells of alcohol and tobaccoo. Clearly it is a very 
                important place in the mansion. Dark red leather armchairs are packed near the center
                of the room, with a glass table in the middle. Through the window you can see a dark 
                forest, tall and thick trees start right outside the mansion. There is a ornate cupboard 
                near the wall. The only exit is to the west.";

            Exits.WestTo<GreatHall>();
        }
    }
}
