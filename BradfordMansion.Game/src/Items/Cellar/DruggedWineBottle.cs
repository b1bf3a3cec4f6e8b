/*
 * Defines the drugged wine bottle, which can fill the empty wine glass with drugged wine. Using it
 * with or pouring it into the empty glass swaps that glass for WineGlassWithDruggedWine. Either
 * filled glass gets an 'already full' reply, and attempts to fill the bottle itself are refused
 * with a message.
 */
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.Utils;

namespace BradfordMansion.Game.Items.Cellar;

[Words("drugged wine, wine bottle")]
public class DruggedWineBottle : Item
{
    public DruggedWineBottle() : base(nameof(DruggedWineBottle))
    {
        ShortDescription = "drugged wine bottle";

        LongDescription = @"A fine bottle of wine that you dissolved a sleeping pill in. 
				So I guess that makes this a drugged wine bottle.";
    }

    /// <summary>
    /// Only the three wine-glass types are handled here and return true; any other target falls
    /// through to the base handler.
    /// </summary>
    protected override bool OnUseWith(Item indirectObject)
    {
        if (indirectObject is GroundFloor.WineGlass wineGlass)
        {
            GameState.SwapItems(wineGlass, GameState.Find<GroundFloor.WineGlassWithDruggedWine>());
            Say("You pour wine into " + wineGlass.TheDesc + ".");
            return true;
        }

        if (indirectObject is GroundFloor.WineGlassWithWine glassWithWine)
        {
            Say(glassWithWine.TheDesc.Capitalize() + " is already full.");
            return true;
        }

        if (indirectObject is GroundFloor.WineGlassWithDruggedWine glassWithDruggedWine)
        {
            Say(glassWithDruggedWine.TheDesc.Capitalize() + " is already full.");
            return true;
        }

        return base.OnUseWith(indirectObject);
    }

    protected override bool OnPourInto(Item indirectObject)
    {
        if (indirectObject is GroundFloor.WineGlass or GroundFloor.WineGlassWithWine
            or GroundFloor.WineGlassWithDruggedWine)
        {
            // Pouring is routed to OnUseWith, so both verbs share one set of glass rules.
            return OnUseWith(indirectObject);
        }

        return base.OnPourInto(indirectObject);
    }

    protected override bool OnFill()
    {
        Say(TheDesc.Capitalize() + " is already filled with wine.");
        return true;
    }

    protected override bool OnFillFrom(Item indirectObject)
    {
        Say(TheDesc.Capitalize() + " is already filled with wine, no need to ruin that.");
        // The message is printed first, and the base result is still returned.
        return base.OnFillFrom(indirectObject);
    }

    protected override bool OnFillWith(Item indirectObject)
    {
        Say(TheDesc.Capitalize() + " is already filled with wine, no need to ruin that.");
        return base.OnFillWith(indirectObject);
    }
}
