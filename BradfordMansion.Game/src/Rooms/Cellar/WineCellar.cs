/*
 * A dark room reached only through the wine cellar door, with its one exit west.
 */
using BradfordMansion.Game.Items.Cellar;
using StorytellerEngine.GameEntities;
using static StorytellerEngine.GameLibrary.DSL.RoomDSL;

namespace BradfordMansion.Game.Rooms.Cellar;

public class WineCellar : DarkRoom {
    public WineCellar() : base("WineCellar") {
        ShortDescription = "Wine cellar";
        LongDescription = @"This is the wine cellar. The walls are lined with racks
that can hold wine.";
        DarkDescription = @"It is very dark here, you see nothing.";
        Exits.WestTo<WineCellarDoor>();
    }
}
