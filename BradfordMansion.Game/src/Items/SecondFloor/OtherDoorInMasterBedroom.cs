/*
 * A barred oak door that starts closed and locked and sets no key here. Open runs the base
 * handling first, then Lord Bradford speaks to refuse, and the result always reports the command
 * as handled.
 */
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.GameEntities;
using BradfordMansion.Game.Actors;

namespace BradfordMansion.Game.Items.SecondFloor;

[Words("oak, door")]
public class OtherDoorInMasterBedroom : Door
{
	public OtherDoorInMasterBedroom() : base("OtherDoorInMasterBedroom")
    {
		this.ShortDescription = "oak door";
		this.LongDescription = @"An oak door with huge metal bars across.";

		this.IsLockable();
		this.IsClosed();
		this.IsLocked();
	}

	protected override bool OnOpen()
	{
		base.OnOpen();
		Item.Say("");
		this.GameState.Find<LordBradford>().SayAsActor(@"That door is locked and I will not let you go out that door. Some things are not for you to see in this house!");		
		return true;
	}
}
