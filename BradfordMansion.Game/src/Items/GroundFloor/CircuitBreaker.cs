/*
 * A replacement breaker item that fixes the circuit breaker box through several verbs. Using it
 * with or on the box, or putting it into the box, calls FixCircuitBreaker only when the target is
 * the CircuitBreakerBox. Replace and fix take no target, so they go there only when the player
 * stands in the Workshop, and they look the box up from game state. FixCircuitBreaker scores
 * points and sets the CellarCircuitBreakerFixed flag, which CircuitBreakerBox.Describe reads. It
 * then takes the breaker out of the player's inventory.
 */
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.GameEntities;
using StorytellerEngine.Utils;
using BradfordMansion.Game.Rooms.GroundFloor;

namespace BradfordMansion.Game.Items.GroundFloor;

[Words("circuit, breaker")]
public class CircuitBreaker : Item
{
	public CircuitBreaker() : base("CircuitBreaker")
    {
		this.ShortDescription = "circuit breaker";
		this.LongDescription = @"Looks like a replacement circuit breaker.";
		this.ScoreForPickingUp = 1;
	}
	protected override bool OnUseWith(Item indirectObject)
    {
		if (indirectObject is CircuitBreakerBox cbb) { FixCircuitBreaker(cbb); return true; }
		return base.OnUseWith(indirectObject);
    }
	protected override bool OnUseOn(Item indirectObject)
    {
		if (indirectObject is CircuitBreakerBox cbb) { FixCircuitBreaker(cbb); return true; }
		return base.OnUseOn(indirectObject);
    }
	protected override bool OnPutInto(Item indirectObject)
    {
		if (indirectObject is CircuitBreakerBox cbb) { FixCircuitBreaker(cbb); return true; }
		return base.OnPutInto(indirectObject);
    }
	protected override bool OnReplace()
    {
		if (GameState.Player.Location == GameState.Find<Workshop>())
		{
			CircuitBreakerBox cbb = GameState.Find<CircuitBreakerBox>();
			FixCircuitBreaker(cbb);		
			return true;
		}
        return base.OnReplace();
    }
    protected override bool OnFix()
    {
        if (GameState.Player.Location == GameState.Find<Workshop>())
		{
			CircuitBreakerBox cbb = GameState.Find<CircuitBreakerBox>();
			FixCircuitBreaker(cbb);		
			return true;
		}
        return base.OnFix();
    }

    private void FixCircuitBreaker(CircuitBreakerBox cbb)
    {		
		// A closed box blocks the fix and changes nothing. The player must open the box first, and
		// opening it first needs the keypad to clear its lock.
		if (cbb.HasState(ItemState.Closed)) { Say($"{cbb.TheDesc.Capitalize()} is closed."); return; }
		Say("You replace the broken circuit breaker. It clicks into place.");
		GameState.AddScore(2);
		GameState.SetGameFlag("CellarCircuitBreakerFixed");
		GameState.Player.RemoveContent(this);
	}
}	
