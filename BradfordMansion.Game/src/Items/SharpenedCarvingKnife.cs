/*
 * Handles the sharpened knife: it refuses the sharpener and cuts a meat piece from the meat slab.
 * Cutting is allowed once per knife, tracked by the MeatCut item flag, and other uses fall to the
 * base Item handling.
 */
using BradfordMansion.Game.Items.Cellar;
using StorytellerEngine.Utils;
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;
namespace BradfordMansion.Game.Items;

[Words("sharp sharpened carving, knife")]
public class SharpenedCarvingKnife : Item {
    public SharpenedCarvingKnife() : base(nameof(SharpenedCarvingKnife)) {
        ShortDescription = @"sharp carving knife";
        LongDescription = @"A nice carving knife. The handle is made of wood and is decorated
						with a celtic pattern. It is very sharp.";
    }
    protected override bool OnUseWith(Item indirectObject) {
        if(indirectObject is Knifesharpener) {
            Say($"{TheDesc.Capitalize()} is already pretty sharp!");
            return true;
        } else if (indirectObject is MeatSlab meatSlab) {
            if(HasItemFlag("MeatCut")) {
                Say("You already cut a piece of meat. No need for more (at least for now).");
                return true;
            }
            SetItemFlag("MeatCut");
            var meatPiece = GameState.Find<MeatPiece>();
            GameState.Player.AddContent(meatPiece);
            Say($"You cut {meatPiece.ADesc} from {meatSlab.TheDesc}");
            GameState.AddScore(2);
            return true;
        }
        return base.OnUseWith(indirectObject);
    }
}
