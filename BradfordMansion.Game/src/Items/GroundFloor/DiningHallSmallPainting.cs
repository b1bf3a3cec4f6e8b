/*
 * A painting prop showing a dark cellar. It has descriptions only and no Words attribute.
 */
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.GameEntities;

namespace BradfordMansion.Game.Items.GroundFloor;

public class DiningHallSmallPainting : Prop
{
	public DiningHallSmallPainting() : base("DiningHallSmallPainting")
    {
		this.ShortDescription = "small painting";
		this.LongDescription = @"This pictures depicts a cellar of some sort. It is dusty and spider webs are hanging from
				the walls. The whole picture is pretty dark and gray, and frankly you don't understand why anyone would
				put such a thing in the dining room.";
	}    
}
