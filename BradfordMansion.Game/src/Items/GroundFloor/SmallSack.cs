/*
 * Defines the empty cloth sack, which becomes the sack of potatoes when combined with the
 * potatoes. Use-with, use-on and fill-with all route a Potatoes target to one helper. Fill without
 * a target asks what to fill it with, and fill-with anything else gets a hint instead of falling
 * to the base.
 */
using BradfordMansion.Game.Items.Cellar;
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.GroundFloor;

[Words("small cloth,sack")]
public class SmallSack : Item
{
    public SmallSack() : base("SmallSack")
    {
        ShortDescription = "small cloth sack";
        LongDescription = "A small cloth sack.";
        ScoreForPickingUp = 1;
    }

    protected override bool OnUseWith(Item indirectObject)
    {
        if (indirectObject is Potatoes)
        {
            return FillSackWithPotatoes();
        }

        return base.OnUseWith(indirectObject);
    }

    protected override bool OnUseOn(Item indirectObject)
    {
        if (indirectObject is Potatoes)
        {
            return FillSackWithPotatoes();
        }

        return base.OnUseOn(indirectObject);
    }

    protected override bool OnFill()
    {
        Say("What do you want to fill " + TheDesc + " with?");
        return true;
    }

    protected override bool OnFillWith(Item indirectObject)
    {
        if (indirectObject is Potatoes)
        {
            return FillSackWithPotatoes();
        }

        Say ("Maybe try filling the sack with something else.");
        return true;
    }

    private bool FillSackWithPotatoes()
    {
        Say ("You fill the sack with potatoes.");
        // The sack itself is swapped for the SmallSackOfPotatoes item found through game state,
        // and the potatoes are left in place. One point is added each time this runs.
        GameState.SwapItems (this, GameState.Find<SmallSackOfPotatoes>());
        GameState.AddScore(1);
        return true;
    }
}
