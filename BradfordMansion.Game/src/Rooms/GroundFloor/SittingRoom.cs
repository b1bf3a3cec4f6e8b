/*
 * Room between the foyer, library and great hall. Its west, east and south exits pair with Foyer's
 * east, Library's west and GreatHall's north exits, and the text names the same three doors.
 */
using BradfordMansion.Game.Actors;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Rooms.GroundFloor
{
    public class SittingRoom : StorytellerEngine.GameEntities.InsideRoom
    {
        public SittingRoom() : base(nameof(SittingRoom))
        {
            ShortDescription = "The Sitting Room";
            LongDescription = @"You are in the sitting room of the mansion.
Today we would call this the living room. A couple of sofas and armchairs
sit around the center of the room. You see doors leading west, east and south.";

            Exits.WestTo<Foyer>();
            Exits.EastTo<Library>();
            Exits.SouthTo<GreatHall>();
        }
    }
}
