/*
 * A closable, lockable prop that starts closed and locked. The keypad clears the lock, and after
 * that the player can open and close it. Describe reports whether it is open or closed. While it
 * is open and the CellarCircuitBreakerFixed flag is unset, Describe also hints that the cellar
 * breaker needs replacing.
 */
using StorytellerEngine;
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.GroundFloor;

[Words("circuit breaker,box")]
public class CircuitBreakerBox : Prop
{
	public CircuitBreakerBox() : base("CircuitBreakerBox")
	{
		this.ShortDescription = "circuit breaker box";
		this.LongDescription = @"A standard issue circuit breaker box, constructed of metal.
				The box has a keypad on it.";
		Flags |= ItemFlags.Closable | ItemFlags.Lockable;
		State |= ItemState.Closed | ItemState.Locked;
	}
	public override void Describe(bool byVerb = false)
	{
		base.Describe(byVerb);
		if (HasState(ItemState.Closed)) { Say("It is closed."); return; }
		string descText = "It is open. It contains all the circuit breakers for the mansion.";
		if (!GameState.HasGameFlag("CellarCircuitBreakerFixed"))
		{
			descText += @" Looks like the circuit breaker that reads {white}cellar{} is burned out.
						It might need replacement.";
		}
		Say(descText);
	}
	protected override bool OnOpen()
	{
		// Locked is checked before Closed. A locked box therefore reports that it is locked, even
		// though it is also closed.
		if (this.HasState(ItemState.Locked)) { Say($"You can't, {TheDesc} is locked."); return true; }
		if (!HasState(ItemState.Closed)) { Say("It is already open."); return true; }
		UnsetState(ItemState.Closed);
		Say($"You open {TheDesc}.");
		return true;
	}
	protected override bool OnClose()
	{
		if (HasState(ItemState.Closed)) { Say("It is already closed."); return true; }
		SetState(ItemState.Closed);
		Say($"You close {TheDesc}.");
		return true;
	}
}
