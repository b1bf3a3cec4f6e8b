/*
 * The central outdoor garden. It enters the mansion through the terrace door and branches west to
 * the vegetable garden, east to the shed front and south.
 */
using BradfordMansion.Game.Items.Garden;
using BradfordMansion.Game.Items.GroundFloor;
using StorytellerEngine.GameEntities;
using static StorytellerEngine.GameLibrary.DSL.RoomDSL;
namespace BradfordMansion.Game.Rooms.Garden;

public class Garden : OutsideRoom {
    public Garden() : base("Garden") {
        ShortDescription = "Garden";
        LongDescription = @"The mansion gardens seem like a well taken care of place. The
grass is cut, the bushes are also kept from growing wildly all over the place. There is a
vegetable garden to the west, and a shed to the east. There is also a path that leads
south, toward the back of the graden. The mansion itself is to the north.";
        // "In" and "north" both lead through the TerraceDoor item.
        Exits.InTo<TerraceDoor>();
        Exits.NorthTo<TerraceDoor>();
        Exits.WestTo<VegetableGarden>();
        Exits.EastTo<FrontOfShed>();
        Exits.SouthTo<SouthGarden>();
    }
}
