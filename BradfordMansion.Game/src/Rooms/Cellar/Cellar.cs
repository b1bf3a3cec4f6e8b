/*
 * A dark hub room under the kitchen. It links up through the trapdoor, north to the larder, south
 * to the root cellar and east through the wine cellar door.
 */
using BradfordMansion.Game.Items;
using BradfordMansion.Game.Items.Cellar;
using StorytellerEngine.GameEntities;
using static StorytellerEngine.GameLibrary.DSL.RoomDSL;

namespace BradfordMansion.Game.Rooms.Cellar;

public class Cellar : DarkRoom {
    public Cellar() : base("Cellar") {
        ShortDescription = "Cellar";
        LongDescription = @"You are in the cellar of the mansion. Stairs lead up towards the kitchen.
				Passages lead north and south, while a door blocks the eastern corridor. From the looks
				of it, it leads into the wine cellar. The southern corridor has a musty stench to it
				as well.";
        // DarkDescription is the text for the room while it is unlit, and it mentions the
        // lightswitch.
        DarkDescription = @"It is very dark down here without lights, you cannot really go further
				than the stairs. Above you is the kitchen. There is
                a lightswitch on the wall here.";
        // The up and east exits go through door items rather than straight to rooms.
        Exits.UpTo<CellarTrapdoor>();
        Exits.NorthTo<Larder>();
        Exits.SouthTo<RootCellar>();
        Exits.EastTo<WineCellarDoor>();
    }
}
