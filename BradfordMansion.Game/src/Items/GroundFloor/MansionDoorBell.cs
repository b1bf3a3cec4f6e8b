/*
 * A doorbell rope that lets the player into the mansion. Use and pull both ring it. The first ring
 * sets the MansionDoorBellRang flag, scores a point and schedules the OpenDoor trigger. When that
 * event fires, the butler greets the player and the mansion door's Closed and Locked states are
 * cleared.
 */
using StorytellerEngine;
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;
using BradfordMansion.Game.Actors;

namespace BradfordMansion.Game.Items.GroundFloor;

[Words("thick yellowish yellow, rope")]
[Words("door, bell")]
[Words("doorbell")]
public class MansionDoorBell : Prop
{
	public MansionDoorBell() : base("MansionDoorBell")
    {
		this.ShortDescription = "thick rope";
		this.LongDescription = @"A thick yellowish rope that descends from a hole above the door. This has to be
the doorbell.";
	}
	protected override bool OnUse()
    {
		return OnPull();
    }
    protected override bool OnPull()
    {
		Say("DING DONG!");
		if (!GameState.HasGameFlag("MansionDoorBellRang"))
		{
			GameState.SetGameFlag("MansionDoorBellRang");
			GameState.AddScore(1);
			// The flag guards this block, so the door-opening trigger is scheduled only once.
			// Later rings only print the chime.
			SetTrigger("OpenDoor", 2);
		}
		return true;
    }

    protected override void OnEvent(string name)
    {
        // Any other event name is passed to the base handler untouched.
        if (name != "OpenDoor")
        {
            base.OnEvent(name);
            return;
        }
		Say("");
		Say(@"The mansion door opens and an elderly man looks at you from inside. Judging by
							the way he is dressed, he should probably be the butler.");
		Say("");
		GameState.Find<Butler>().SayAsActor("Please do come in.");
        Say("He then steps back away from the door.");
		GameState.Find<MansionDoor>().UnsetState(ItemState.Closed | ItemState.Locked);
    }
}
