/*
 * A readable post-it that gives the circuit breaker box code. Reading it for the first time also
 * scores a point.
 */
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.GameEntities;

namespace BradfordMansion.Game.Items.GroundFloor;

[Words("yellow post-it,note")]
public class YellowNote : ReadableProp
{
	public YellowNote() : base("YellowNote")
    {
		this.ShortDescription = "yellow post-it note";
		this.LongDescription = @"A yellow post-it note with something written on it.";
		this.ReadDescription = @"""For servicemen: code for circuit breaker box is 924811.""";
		Flags |= ItemFlags.InContainer;
	}
    protected override bool OnRead()
    {
        // The base read runs first, so the text prints before the check. The IsRead flag then
        // limits the point to a single award.
        bool result = base.OnRead();
        if (!HasItemFlag("IsRead"))
		{
			SetItemFlag("IsRead");
			GameState.AddScore(1);
		}
		return result;
    }
}
