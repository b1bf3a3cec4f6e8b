/*
 * Butler's room with a window. North goes through the ButlersRoomDoor item that the west
 * corridor's south exit also uses. East goes through the SecretPassage item that the music room's
 * secret west exit also targets.
 */
using StorytellerEngine.GameLibrary.DSL;
using BradfordMansion.Game.Items.SecondFloor;

namespace BradfordMansion.Game.Rooms.SecondFloor
{
    public class ButlersRoom : StorytellerEngine.GameEntities.InsideRoomWithWindow
    {
        public ButlersRoom() : base(nameof(ButlersRoom))
        {
            ShortDescription = "Butler's room";
            LongDescription = @"This is the butler's room. It has a simple bed covered with a
blanket, a bedside table and a cupboard by the wall. There is a door to the north.";

            Exits.EastTo<SecretPassage>();
            Exits.NorthTo<ButlersRoomDoor>();
        }
    }
}
