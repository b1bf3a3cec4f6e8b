/*
 * Handles lubricating the cabinet hinges: a bare "lubricate" asks what to use, and "lubricate
 * with" accepts only the cup of soap water. That cup does the work on the GlassCabinet itself, not
 * on this hinge prop. Every path returns true, so the base handlers never run.
 */
using BradfordMansion.Game.Items.GroundFloor;
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items;

[Words("glass cabinet,hinge hinges")]
public class GlassCabinetHinge : Prop {
    public GlassCabinetHinge() : base(nameof(GlassCabinetHinge)) {
        ShortDescription = @"glass cabinet hinges";
        LongDescription = @"The glass cabinet has old and rusty hinges.";
    }
    protected override bool OnLubricate() {
        Say($"What do you want to lubricate {TheDesc} with?");
        return true;
    }
    protected override bool OnLubricateWith(Item indirectObject) {
        // The cabinet, not the hinge, is passed to Lubricate, since the opening rules live on
        // GlassCabinet.
        if (indirectObject is CupOfSoapWater cupOfSoapWater) {
            var cabinet = GameState.Find<GlassCabinet>();
            cupOfSoapWater.Lubricate(cabinet);
        } else if(indirectObject is SmallSoapBar smallSoapBar) {
            Say($"You cannot use {smallSoapBar.TheDesc} to lubricate {TheDesc}, you need to get the lubricant inside the hinge. Maybe if you dissolved the soap in something?");
        } else {
            Say($"I don't think that {indirectObject.TheDesc} can be used to lubricate {TheDesc}.");
        }
        return true;
    }
}
