/*
 * An overgrown path linking the main garden to the north with the garden gate to the south.
 */
using BradfordMansion.Game.Items.Garden;
using StorytellerEngine.GameEntities;
using static StorytellerEngine.GameLibrary.DSL.RoomDSL;
namespace BradfordMansion.Game.Rooms.Garden;

public class SouthGarden : OutsideRoom {
    public SouthGarden() : base("SouthGarden") {
        ShortDescription = "South Garden";
        LongDescription = @"This part of the garden is overgrown with bushes and vines and
looks very unkept. You can hardly make out the path that leads in a north-south direction. To
the north you see the mansion and to the south a tall green gate.";
        // The fully qualified name picks the Garden room class for the northern exit.
        Exits.NorthTo<Rooms.Garden.Garden>();
        Exits.SouthTo<GardenGate>();
    }
}
