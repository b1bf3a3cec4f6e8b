/*
 * A door that starts closed, lockable and locked. Its key is named by the string TowerKey, which
 * matches the base name the TowerKey item passes.
 */
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.GameEntities;

namespace BradfordMansion.Game.Items.SecondFloor;

[Words("sturdy tower, door")]
public class TowerDoor : Door
{
	public TowerDoor() : base("TowerDoor")
    {
		this.ShortDescription = "tower door";
		this.LongDescription = @"A sturdy door, pretty thick, strengthened with metal hinges and metal bars. Looks
awefully strong. A small sign says {white}Tower{} on the door.";
		MyKey = "TowerKey";
		this.IsClosed();
		this.IsLockable();
		this.IsLocked();
	}
}
