/*
 * The inside of the garden shed, left only through the shed door, named either as "out" or as
 * "west".
 */
using BradfordMansion.Game.Items.Garden;
using StorytellerEngine.GameEntities;
using static StorytellerEngine.GameLibrary.DSL.RoomDSL;
namespace BradfordMansion.Game.Rooms.Garden;

public class InsideShed : InsideRoom {
    public InsideShed() : base("InsideShed") {
        ShortDescription = "Garden shed";
        LongDescription = @"The shed is surprisingly empty. Wooden shelves line the walls, but they are
empty. The floor is also strangely clean - usually sheds have piles of junk in them.";
        Exits.OutTo<ShedDoor>();
        Exits.WestTo<ShedDoor>();
    }
}
