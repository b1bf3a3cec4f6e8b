/*
 * A sealed envelope worth ten points when picked up. Every attempt to open it is refused with a
 * message.
 */
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;
namespace BradfordMansion.Game.Items.SecondFloor;

[Words("large yellow bradford, will envelope")]
public class BradfordWill : Item {
    public BradfordWill() : base(nameof(BradfordWill)) {
        ShortDescription = @"large yellow envelope";
        LongDescription = @"A large yellow envelope with the text {yellow}The Last Will and Testament of Lord Bradford{} writte on it.";
        ScoreForPickingUp = 10;
    }
    /// <summary>
    /// Returns true without calling base.OnOpen, so the envelope never opens.
    /// </summary>
    protected override bool OnOpen() {
        Say("You should just return to your law firm and let the big boys open this envelope. No need to touch it!");
        return true;
    }
}
