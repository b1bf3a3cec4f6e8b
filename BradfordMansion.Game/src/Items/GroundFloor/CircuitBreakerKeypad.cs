/*
 * A keypad whose code matches the one printed on the yellow note. A correct entry clears the
 * Locked state of the circuit breaker box.
 */
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.GameEntities;

namespace BradfordMansion.Game.Items.GroundFloor;

[Words("circuit breaker box, keypad pad")]
public class CircuitBreakerKeypad : Keypad
{
	public CircuitBreakerKeypad() : base("CircuitBreakerKeypad")
    {
		this.ShortDescription = "circuit breaker box keypad";
		this.LongDescription = @"A standard keypad with the numbers 0 to 9 printed on the
				buttons. Maybe you need to enter a code or something?";
		this.Code = "924811";
	}

    protected override void UnlockedWithCode()
    {
		base.UnlockedWithCode();
		GameState.Find<CircuitBreakerBox>().UnsetState(ItemState.Locked);
		// The box lock is cleared on every correct entry. The Unlocked item flag makes sure the
		// point is awarded only once.
		if (!HasItemFlag("Unlocked"))
		{
			SetItemFlag("Unlocked");
			GameState.AddScore(1);
		}
	}
}
