/*
 * A transparent, closable, lockable container that starts closed and locked. A correct combination
 * on the safe dial clears its Locked state.
 */
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.GameEntities;

namespace BradfordMansion.Game.Items.SecondFloor;

[Words("metallic,safe")]
public class Safe : Container
{
	public Safe() : base("Safe")
	{
		this.ShortDescription = "metallic safe";
		this.LongDescription = "A metallic safe, fixed to the shelf and wall. There is a dial on the door of the safe.";
		Flags |= ItemFlags.Transparent | ItemFlags.Closable | ItemFlags.Lockable;
		SetState(ItemState.Closed | ItemState.Locked);
	}
}
