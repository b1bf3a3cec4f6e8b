/*
 * Room south of the landing whose text names only the north exit. The west exit leads through the
 * SecretPassage item and carries ExitFlags.Secret, and ButlersRoom's east exit targets the same
 * passage item from the other side.
 */
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Rooms.SecondFloor
{
    public class MusicRoom : StorytellerEngine.GameEntities.InsideRoom
    {
        public MusicRoom() : base(nameof(MusicRoom))
        {
            ShortDescription = "Music room";
            LongDescription = @"This seems to be the music room, judging from the amount of musical instruments
lying here. There is a piano, a guitar, some drums. There are several candle sconces attached
to the wall -
probably for mood lighting or something. The only exit leads north.";

            Exits.NorthTo<SecondFloorLanding>();
            Exits.WestTo<Items.SecondFloor.SecretPassage>(ExitFlags.Secret);
        }
    }
}
