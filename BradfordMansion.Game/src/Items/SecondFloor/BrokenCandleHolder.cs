/*
 * A loose candle sconce that fixes the wall of sconces. Attaching it to the EmptyHole swaps the
 * hole for FourthCandleHolder and removes this item. Using it with or on the hole, putting it into
 * the hole, or "replace" or "fix" in the MusicRoom all end in FixBrokenSconce.
 */
using BradfordMansion.Game.Rooms.SecondFloor;
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;
using static StorytellerEngine.Utils.StringExtensions;
namespace BradfordMansion.Game.Items.SecondFloor;

[Words("broken candle, holder sconce")]
public class BrokenCandleHolder : Item {
    public BrokenCandleHolder() : base(nameof(BrokenCandleHolder)) {
        ShortDescription = "broken candle sconce";
        LongDescription = @"A shiny brass candle sconce. It looks like it should be attached
				a wall. It looks like an antique and as far as you recognize it is
				done in victorian style.";
        // Registers FixBrokenSconce for both "use with" and "use on" when the other item is the
        // EmptyHole.
        RegisterUseWithAndOnHandler<EmptyHole>(FixBrokenSconce);
    }

    protected override bool OnPutInto(Item indirectObject) {
        if(indirectObject is EmptyHole hole) {
            FixBrokenSconce(hole);
            return true;
        }
        return base.OnPutInto(indirectObject);
    }

    /// <summary>
    /// Replace and fix take no target, so they work only while the player stands in the MusicRoom;
    /// elsewhere the base behaviour runs.
    /// </summary>
    protected override bool OnReplace() {
        if (GameState.Player.Location == GameState.Find<MusicRoom>()) {
            var hole = GameState.Find<EmptyHole>();
            FixBrokenSconce(hole);
            return true;
        }
        return base.OnReplace();
    }

    protected override bool OnFix() {
        if (GameState.Player.Location == GameState.Find<MusicRoom>()) {
            var hole = GameState.Find<EmptyHole>();
            FixBrokenSconce(hole);
            return true;
        }
        return base.OnFix();
    }

    /// <summary>
    /// Adds two points, swaps the hole for the fourth sconce, then removes this item from the game.
    /// </summary>
    private void FixBrokenSconce(EmptyHole hole) {
        Say($"You attach {TheDesc} into {hole.TheDesc}");
        GameState.AddScore(2);
        GameState.SwapItems(hole, GameState.Find<FourthCandleHolder>());
        GameState.RemoveItem(this);
    }
}
