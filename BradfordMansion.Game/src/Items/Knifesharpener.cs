/*
 * Sharpens the dull carving knife when it is used with or on the sharpener, and refuses politely
 * for a knife that is already sharp. It mirrors CarvingKnife's own handlers, so the puzzle works
 * whichever item the player names first. Any other target goes to the base Item handling.
 */
using StorytellerEngine.Utils;
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;
namespace BradfordMansion.Game.Items;

[Words("knife, knifesharpener sharpener")]
public class Knifesharpener : Item {
    public Knifesharpener() : base(nameof(Knifesharpener)) {
        ShortDescription = @"knifesharpener";
        LongDescription = @"A small device that has two circular plates attached to
				each other. It can be used to sharpen a knife.";
        ScoreForPickingUp = 1;
    }

    /// <summary>
    /// "Use on" and "use with" dispatch the same way: the dull knife is sharpened, the sharp knife
    /// is refused, and anything else falls to base.
    /// </summary>
    protected override bool OnUseOn(Item indirectObject) {
        if(indirectObject is CarvingKnife knife) {
            return UseWithKnife(knife);
		} else if (indirectObject is SharpenedCarvingKnife sharpKnife) {
            return UseWithSharpenedKnife(sharpKnife);
        }
        return base.OnUseOn(indirectObject);
    }

    protected override bool OnUseWith(Item indirectObject) {
        if(indirectObject is CarvingKnife knife) {
            return UseWithKnife(knife);
        } else if (indirectObject is SharpenedCarvingKnife sharpKnife) {
            return UseWithSharpenedKnife(sharpKnife);
        }
        return base.OnUseWith(indirectObject);
    }

    /// <summary>
    /// Returns true, so using the sharpener on the sharp knife just prints this line and changes
    /// nothing.
    /// </summary>
    private bool UseWithSharpenedKnife(SharpenedCarvingKnife sharpKnife) {
        Say($"{sharpKnife.TheDesc.Capitalize()} is already pretty sharp!");
        return true;
    }

    /// <summary>
    /// Reachability is tested on the knife's container, not the sharpener's. On success the knife
    /// is swapped for the SharpenedCarvingKnife instance and two points are added. Failure still
    /// returns true, so base handling is skipped.
    /// </summary>
    private bool UseWithKnife(CarvingKnife knife) {
        if(knife.Container.CanReachContent(knife)) {
            GameState.SwapItems(knife, GameState.Find<SharpenedCarvingKnife>());
            Say($"You sharpen {knife.TheDesc}");
            GameState.AddScore(2);
            return true;
        }
        Say($"You cannot reach {knife.TheDesc}.");
        return true;
    }
}
