/*
 * A silver key engraved for the master bedroom, and the key MasterBedroomDoor names. Picking it up
 * scores two points.
 */
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.GameEntities;

namespace BradfordMansion.Game.Items.SecondFloor;

[Words("silver,key")]
public class MasterBedroomKey : Key
{
	public MasterBedroomKey() : base("MasterBedroomKey")
    {
		this.ShortDescription = "silver key";
		this.LongDescription = @"A silver key that has the words {white}Master bedroom{} engraved into it.";
		this.ScoreForPickingUp = 2;
	}
}
