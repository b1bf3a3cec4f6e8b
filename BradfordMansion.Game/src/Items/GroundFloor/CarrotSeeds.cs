/*
 * Defines a carrot-seed bag item that the player can pick up. Its constructor sets the
 * descriptions and awards one point when it is picked up.
 */
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.GameEntities;

namespace BradfordMansion.Game.Items.GroundFloor;

[Words("carrot paper, seeds bag")]
public class CarrotSeeds : Item
{
	public CarrotSeeds() : base("CarrotSeeds")
    {
		this.ShortDescription = "small bag of carrot seeds";
		this.LongDescription = @"A paper bag with the printed image of carrots on it. The text says: carrot seeds.";
		this.ScoreForPickingUp = 1;
	}
}
