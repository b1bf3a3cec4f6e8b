/*
 * A scenery prop for the opened passage on the butler's room side, with its entry direction set to
 * east. It lacks the ThroughDirection flag that SecretPassageProp adds.
 */
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.GameEntities;

namespace BradfordMansion.Game.Items.SecondFloor;

[Words("secret, passage")]
public class SecretPassageInButlersRoomProp : Prop
{
	public SecretPassageInButlersRoomProp() : base("SecretPassageInButlersRoomProp")
    {
		this.ShortDescription = "secret passage";
		this.LongDescription = @"The panels in the wall are open and a secret passage leads east.";

		this.EntryDirection = RoomDirections.East;
	}
}
