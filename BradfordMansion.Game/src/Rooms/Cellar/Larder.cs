/*
 * A dark, chilly dead-end room whose single exit leads south to the cellar.
 */
using StorytellerEngine.GameEntities;
using static StorytellerEngine.GameLibrary.DSL.RoomDSL;

namespace BradfordMansion.Game.Rooms.Cellar;

public class Larder : DarkRoom {
    public Larder() : base("Larder") {
        ShortDescription = "Larder";
        // The description mentions the slab of meat, which the sharpened knife's MeatSlab
        // interaction uses.
        LongDescription = @"This is the larder, and it is very chilly here. There are huge ice blocks
				near the wall that keep the place cool. A large slab of meat hangs from the ceiling,
				otherwise the room seems empty. A passage leads back south.";
        DarkDescription = "It is very dark here, you see nothing.";
        Exits.SouthTo<Cellar>();
    }
}
