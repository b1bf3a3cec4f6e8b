/*
 * Lets the dull carving knife be sharpened by using it with or on the knife sharpener, which swaps
 * it for the SharpenedCarvingKnife and awards points. Any other target falls through to the base
 * Item handling. Knifesharpener runs the same swap when the verbs are phrased the other way round.
 */
using BradfordMansion.Game.Items.Cellar;
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;
using static StorytellerEngine.Utils.StringExtensions;

namespace BradfordMansion.Game.Items;

[Words("dull carving, knife")]
public class CarvingKnife : Item {
    public CarvingKnife() : base(nameof(CarvingKnife)) {
        ShortDescription = @"dull carving knife";
        LongDescription = @"A nice carving knife. The handle is made of wood and is decorated
with a celtic pattern. The blade feels dull.";
        ScoreForPickingUp = 1;
    }

    /// <summary>
    /// "Use with" and "use on" are routed to the same helper, so both phrasings sharpen the knife.
    /// </summary>
    protected override bool OnUseWith(Item indirectObject) {
        if(indirectObject is Knifesharpener) {
            return UseWithKnifeSharpener();
        }
        return base.OnUseWith(indirectObject);
    }

    protected override bool OnUseOn(Item indirectObject) {
        if(indirectObject is Knifesharpener) {
            return UseWithKnifeSharpener();
        }
        return base.OnUseOn(indirectObject);
    }

    /// <summary>
    /// Checks reach through the knife's own container, so the swap happens only where the knife can
    /// be reached. Both branches return true, so the base handler never runs for the sharpener.
    /// </summary>
    bool UseWithKnifeSharpener() {
        if(Container.CanReachContent(this)) {
            GameState.SwapItems(this, GameState.Find<SharpenedCarvingKnife>());
            Say($"You sharpen {TheDesc}");
            // Two points on top of the one point for picking the knife up.
            GameState.AddScore(2);
            return true;
        }
        Say($"You cannot reach {TheDesc}.");
        return true;
    }
}
