/*
 * The underground crypt room, left only through the stone door, named either as "out" or as
 * "west".
 */
using BradfordMansion.Game.Items.Cemetery;
using BradfordMansion.Game.Rooms.Garden;
using StorytellerEngine.GameEntities;
using static StorytellerEngine.GameLibrary.DSL.RoomDSL;
namespace BradfordMansion.Game.Rooms.Cemetery;

public class Mausoleum : InsideRoom {
    public Mausoleum() : base("Mausoleum") {
        ShortDescription = "Mausoleum";
        LongDescription = @"You are standing underground, in the Bradford family mausoleum.
The stench of death and decay is unmistakable. The walls are lined with both taken and empty
crypts where the Bradfords are laid to rest. One of these has a fresh bouquet in front of it - maybe that
is where the late Lord Bradford was laid to rest? The only exit is to the west, out the stone door.";
        Exits.OutTo<MausoleumDoor>();
        // The west exit has ExitFlags.AutoOpen like the matching east exit outside; "out" is
        // registered without it.
        Exits.WestTo<MausoleumDoor>(ExitFlags.AutoOpen);
    }
}
