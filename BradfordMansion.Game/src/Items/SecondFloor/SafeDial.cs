/*
 * A dial whose three-turn combination unlocks the safe.
 */
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.GameEntities;

namespace BradfordMansion.Game.Items.SecondFloor;

[Words("safe, dial")]
public class SafeDial : Dial
{
	public SafeDial() : base("SafeDial")
	{
		this.ShortDescription = "safe dial";
		this.LongDescription = @"The safe dial. It is round and you can turn it left or right to a given number. Numbers are all around
the dial from 1 to 100. (for example: {yellow}turn dial left to 10{}";

		// The turns are matched in the order listed: left to 14, then right to 56, then left to
		// 37. This left, right, left order follows the directions given in the journal.
		Combination = new CombinationElement[]{
			new CombinationElement(DialDirection.Left, 14),
			new CombinationElement(DialDirection.Right, 56),
			new CombinationElement(DialDirection.Left, 37)
		};
	}

    protected override void OnUnlockedWithCombination()
    {
		// The base behaviour runs first, and then the safe's Locked state is cleared.
		base.OnUnlockedWithCombination();
		GameState.Find<Safe>().UnsetState(ItemState.Locked);
    }
}
