/*
 * A dark dead-end storage room with its own unlit description and a single exit leading north back
 * to the cellar.
 */
using StorytellerEngine.GameEntities;
using static StorytellerEngine.GameLibrary.DSL.RoomDSL;

namespace BradfordMansion.Game.Rooms.Cellar;

public class RootCellar : DarkRoom {
    public RootCellar() : base("RootCellar") {
        ShortDescription = "Root cellar";
        LongDescription = @"This is the root cellar, where all kinds of roots are usually kept.
				The air is
				mushy and smells of mold. Wooden boxes line the walls that would normally contain
				potatoes, carrots, beetroot and whatever other root plants you can think of, but
				most are empty at the moment. Only a single one contains some potatoes. The only exit
				is to the north.";
        DarkDescription = @"It is very dark here, you see nothing.";
        Exits.NorthTo<Cellar>();
    }
}
