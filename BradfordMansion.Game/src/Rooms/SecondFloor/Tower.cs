/*
 * Windowed study at the top of the tower. Down and out both lead through the TowerDoor item, which
 * the west corridor reaches by its in and up exits. Every declared route into or out of this room
 * therefore passes that door.
 */
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Rooms.SecondFloor
{
    public class Tower : StorytellerEngine.GameEntities.InsideRoomWithWindow
    {
        public Tower() : base(nameof(Tower))
        {
            ShortDescription = "Mansion tower";
            LongDescription = @"The tower of the mansion serves as the study for Lord Bradford. There is a desk
here, but it is pretty clean, no papers at all. There are shelves with books and also on one of the shelves
there is a metallic safe with a combination lock. Stairs lead down to a door.";

            Exits.DownTo<Items.SecondFloor.TowerDoor>();
            Exits.OutTo<Items.SecondFloor.TowerDoor>();
        }
    }
}
