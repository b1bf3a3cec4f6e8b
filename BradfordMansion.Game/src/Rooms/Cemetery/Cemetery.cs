/*
 * The outdoor cemetery connects back north through the garden gate to the mansion grounds, and
 * east to the square in front of the mausoleum.
 */
using BradfordMansion.Game.Items.Garden;
using StorytellerEngine.GameEntities;
using static StorytellerEngine.GameLibrary.DSL.RoomDSL;
namespace BradfordMansion.Game.Rooms.Cemetery;

public class Cemetery : OutsideRoom {
    public Cemetery() : base("Cemetery") {
        ShortDescription = "Cemetery";
        LongDescription = @"You are standing in a cemetery. The cemetery is quite close to the mansion,
but the separete gate and the number of graves here would suggest that probably this cemetery is not only for
the Bradfords. A tall green gate
leads north, back towards the mansion. The cemetery continues to the east, where there is also
a tall mausoleum.";
        // North goes through the GardenGate door item, not directly to a room.
        Exits.NorthTo<GardenGate>();
        Exits.EastTo<FrontOfMausoleum>();
    }
}
