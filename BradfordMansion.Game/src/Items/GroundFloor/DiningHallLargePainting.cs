/*
 * A painting prop that only supplies a short and a long description. Its text shows the mansion
 * being built, with a shape in the clouds. Unlike most items in these files, it declares no Words
 * attribute.
 */
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.GameEntities;

namespace BradfordMansion.Game.Items.GroundFloor;

public class DiningHallLargePainting : Prop
{
	public DiningHallLargePainting() : base("DiningHallLargePainting")
    {
		this.ShortDescription = "large painting";
		this.LongDescription = @"The large painting depicts the building of a house. On closer inspection 
the painting seems to depict the building of this very mansion. The features of the house, including the
tower is very recognizable.

However, there are some things that make you uneasy about the painting. The people building the house look
very much dead in the pictures, yet, they are still building the house. Also, there seems to be some sort
of giant creature hidden in the clouds. It is more of an outline than an actual figure in the painting.";
	}
}
