/*
 * A door that starts closed, lockable and locked. SetMyKey names MasterBedroomKey by its type,
 * whereas TowerDoor sets its key by a string.
 */
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.GameEntities;

namespace BradfordMansion.Game.Items.SecondFloor;


[Words("sturdy wood wooden master bedroom, door")]
public class MasterBedroomDoor : Door
{
	public MasterBedroomDoor() : base("MasterBedroomDoor")
    {
		this.ShortDescription = "master bedroom door";
		this.LongDescription = "A sturdy wooden door. ";

		this.IsClosed();
		this.IsLockable();
    	this.IsLocked();
		this.SetMyKey<MasterBedroomKey>();
	}
}
