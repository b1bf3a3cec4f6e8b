/*
 * Defines the empty wine glass, which is swapped for one of two filled glass items depending on
 * the bottle used. Fill-from and fill-with share the same branches. A WineBottle gives the plain
 * filled glass and a DruggedWineBottle the drugged one, with the same pour message, so the text
 * does not reveal which glass results.
 */
using BradfordMansion.Game.Items.Cellar;
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.GroundFloor;

[Words("wine,glass")]
public class WineGlass : Item
{
    public WineGlass() : base("WineGlass")
    {
        ShortDescription = "wine glass";
        LongDescription = "A nice and tall wine glass, perfect for serving wine.";
        ScoreForPickingUp = 1;
    }

    protected override bool OnFillFrom(Item indirectObject)
    {
        if (indirectObject is WineBottle)
        {
            // SwapItems replaces this glass with the filled glass item found through game state.
            // The bottle itself is not touched here.
            GameState.SwapItems(this, GameState.Find<WineGlassWithWine>());
            Say("You pour wine into " + TheDesc + ".");
            return true;
        }

        if (indirectObject is DruggedWineBottle)
        {
            GameState.SwapItems(this, GameState.Find<WineGlassWithDruggedWine>());
            Say("You pour wine into " + TheDesc + ".");
            return true;
        }

        return base.OnFillFrom(indirectObject);
    }

    protected override bool OnFillWith(Item indirectObject)
    {
        if (indirectObject is WineBottle)
        {
            GameState.SwapItems(this, GameState.Find<WineGlassWithWine>());
            Say("You pour wine into " + TheDesc + ".");
            return true;
        }

        if (indirectObject is DruggedWineBottle)
        {
            GameState.SwapItems(this, GameState.Find<WineGlassWithDruggedWine>());
            Say("You pour wine into " + TheDesc + ".");
            return true;
        }

        return base.OnFillFrom(indirectObject);
    }
}
