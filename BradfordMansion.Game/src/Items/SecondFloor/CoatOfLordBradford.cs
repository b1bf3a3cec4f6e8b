/*
 * A wearable coat that mirrors its worn state into the WearingCoatOfBradford game flag, which
 * other code can test.
 */
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;
namespace BradfordMansion.Game.Items.SecondFloor;

[Words("bradford black, coat")]
public class CoatOfLordBradford : Wearable {
    public CoatOfLordBradford() : base(nameof(CoatOfLordBradford)) {
        ShortDescription = @"black coat";
        LongDescription = "It is a long black coat, well insulated. Probably works in rain and winter as well." +
            @"
The inside of the coat has a large white label which says {yellow}Property of Lord Bradford.{}";
    }

    /// <summary>
    /// Base runs first, then the flag is cleared; wearing it, below, sets the flag after base in
    /// the same order.
    /// </summary>
    protected override void WearableTakenOff() {
        base.WearableTakenOff();
        GameState.UnsetGameFlag("WearingCoatOfBradford");
    }

    protected override void WearableWorn() {
        base.WearableWorn();
        GameState.SetGameFlag("WearingCoatOfBradford");
    }
}
