/*
 * Second-floor bathroom off the west corridor, which reaches it by its southwest exit. Northeast
 * and out both lead back to WestCorridor, giving the player two commands for the one door the text
 * mentions.
 */
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Rooms.SecondFloor
{
    public class BathAndToiletSecondFloor : StorytellerEngine.GameEntities.InsideRoom
    {
        public BathAndToiletSecondFloor() : base(nameof(BathAndToiletSecondFloor))
        {
            ShortDescription = "Bath and toilet";
            LongDescription = @"This is a bathroom and a toilet combined - rather strange for
such a big house. Nevertheless, here it is. It contains a spacious bath tub, a rather ordinary
toilet, a sink with a tap on it, and a hair dryer affixed to the wall. The only exit is to
the northeast, out of here.";

            Exits.NorthEastTo<WestCorridor>();
            Exits.OutTo<WestCorridor>();
        }
    }
}
