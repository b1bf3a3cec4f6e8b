/*
 * Windowless room off the east corridor, reached by the corridor's south exit. Its one way out is
 * declared twice, as north and as out, both to EastCorridor. It uses the plain InsideRoom base,
 * not the window variant, in line with its text.
 */
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Rooms.SecondFloor
{
    public class Gallery : StorytellerEngine.GameEntities.InsideRoom
    {
        public Gallery() : base(nameof(Gallery))
        {
            ShortDescription = "Gallery";
            LongDescription = @"There are so many rooms with paintings in this house, one has to wonder why
they need a separate room for even more paintings. There are no windows here and the walls are painted sickly
yellow. Several paintings are hanging from the wall, all depicting a strange room. The only exit is to the north,
out to the corridor.";

            Exits.NorthTo<EastCorridor>();
            Exits.OutTo<EastCorridor>();
        }
    }
}
