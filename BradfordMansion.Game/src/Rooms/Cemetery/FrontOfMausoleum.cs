/*
 * The outdoor square before the mausoleum. Its entry through the stone door can be named as "in"
 * or "east", and west leads back to the cemetery.
 */
using BradfordMansion.Game.Items.Cemetery;
using StorytellerEngine.GameEntities;
using static StorytellerEngine.GameLibrary.DSL.RoomDSL;
namespace BradfordMansion.Game.Rooms.Cemetery;

public class FrontOfMausoleum : OutsideRoom {
    public FrontOfMausoleum() : base("FrontOfMausoleum") {
        ShortDescription = "In front of Mausoleum";
        LongDescription = @"You are standing in front of the Bradford Family Mausoleum. It is built
                like a ancient greek temple with pillars on the front and a large pediment on top.
                On the pediment someone painted the text {white}Bradford Family{} in black letters.
				Entry to the mausoleum is
				to the east, through a huge stone door.";
        Exits.InTo<MausoleumDoor>();
        // Only the east exit carries ExitFlags.AutoOpen; the "in" exit through the same door is
        // registered without it.
        Exits.EastTo<MausoleumDoor>(ExitFlags.AutoOpen);
        Exits.WestTo<Cemetery>();
    }
}
