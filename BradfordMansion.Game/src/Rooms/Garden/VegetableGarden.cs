/*
 * A fenced-off vegetable plot beside the main garden, reached from it and left by its single exit
 * east.
 */
using StorytellerEngine.GameEntities;
using static StorytellerEngine.GameLibrary.DSL.RoomDSL;
namespace BradfordMansion.Game.Rooms.Garden;

public class VegetableGarden : OutsideRoom {
    public VegetableGarden() : base("VegetableGarden") {
        ShortDescription = "Vegetable garden";
        LongDescription = @"This part of the garden is separated from the rest by a
short fence. This is also where all the vegetables are grown. Some patches are still empty,
but most of the garden looks like things have already been planted. The main garden lies
to the east of here.";
        Exits.EastTo<Garden>();
    }
}
