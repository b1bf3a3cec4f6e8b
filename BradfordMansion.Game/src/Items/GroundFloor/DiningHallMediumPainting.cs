/*
 * A painting prop that only supplies descriptions. Its text shows the mansion when young, with a
 * family in the garden and a winged figure on the roof. Like the other dining hall paintings, it
 * declares no Words attribute.
 */
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.GameEntities;

namespace BradfordMansion.Game.Items.GroundFloor;

public class DiningHallMediumPainting : Prop
{
	public DiningHallMediumPainting() : base("DiningHallMediumPainting")
    {
		this.ShortDescription = "medium painting";
		this.LongDescription = @"The medium paintings depicts this very house, the mansion. It seems to indicate an
earlier period in the life of the house, because all the trees around it look like they have just been planted.
In the garden you see a family of 4, two adults, a boy and a girl. They are playing with a red ball.

On closer observation you also notice that on the roof of the house, behind one of the chimneys there is a black figure
standing and observing the family. It is quite tiny on the picture, but you can still make out wings on its back, even
though it looks humanoid and standing on two legs.";
	}
}
