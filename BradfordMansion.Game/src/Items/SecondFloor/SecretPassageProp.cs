/*
 * A passage prop on the other side, entered westward. Unlike the butler's room prop, it also adds
 * the ThroughDirection flag.
 */
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.GameEntities;

namespace BradfordMansion.Game.Items.SecondFloor;

[Words("secret, passage")]
public class SecretPassageProp : Prop
{
	public SecretPassageProp() : base("SecretPassageProp")
    {
		this.ShortDescription = "secret passage";
		this.LongDescription = @"The panels in the wall are open and a secret passage leads west.";

		this.EntryDirection = RoomDirections.West;
		Flags |= ItemFlags.ThroughDirection;
	}
}
