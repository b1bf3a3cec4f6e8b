/*
 * Glassed-in terrace declared as an inside room, linking the workshop, foyer and great hall. South
 * and out both lead through the TerraceDoor item toward the garden. The other three exits point
 * straight at rooms that declare matching exits back.
 */
using BradfordMansion.Game.Items;
using BradfordMansion.Game.Items.GroundFloor;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Rooms.GroundFloor
{
    public class Terrace : StorytellerEngine.GameEntities.InsideRoom
    {
        public Terrace() : base(nameof(Terrace))
        {
            ShortDescription = "The Terrace";
            LongDescription = @"The terrace was probably open at one point, but now the southern
				wall is covered with glass. A door leads south out into the garden. Here on the
				wooden deck there is nothing, although marks would suggest some furniture did
				stand here at one point. Other possible exits lead west, north and northeast.";

            Exits.WestTo<Workshop>();
            Exits.NorthTo<Foyer>();
            Exits.NorthEastTo<GreatHall>();
            Exits.SouthTo<TerraceDoor>();
            Exits.OutTo<TerraceDoor>();
        }
    }
}
