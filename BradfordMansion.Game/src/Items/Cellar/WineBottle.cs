/*
 * Defines the closed, takeable wine bottle, worth 1 point on pickup, from which drugged wine is
 * made. The use, put-into and pour-into verbs all route to the private UseWith helper. That helper
 * drugs the bottle when given the sleeping pill, fills the empty wine glass, or turns away full
 * glasses. Attempts to fill the bottle are refused with a message.
 */
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.Utils;

namespace BradfordMansion.Game.Items.Cellar;

[Words("wine,bottle wine")]
public class WineBottle : Item
{
    public WineBottle() : base(nameof(WineBottle))
    {
        ShortDescription = "wine bottle";
        LongDescription = "A fine bottle of wine.";
        Flags |= ItemFlags.Takeable;
        State |= ItemState.Closed;
        ScoreForPickingUp = 1;
    }

    /// <summary>
    /// UseWith returns false for targets it does not know, and only then does the base handler run.
    /// </summary>
    protected override bool OnUseWith(Item indirectObject)
    {
        if (UseWith(indirectObject))
        {
            return true;
        }

        return base.OnUseWith(indirectObject);
    }

    protected override bool OnUseOn(Item indirectObject)
    {
        if (UseWith(indirectObject))
        {
            return true;
        }

        return base.OnUseOn(indirectObject);
    }

    protected override bool OnFill()
    {
        Say(TheDesc.Capitalize() + " is already filled with wine.");
        return true;
    }

    protected override bool OnFillFrom(Item indirectObject)
    {
        Say(TheDesc.Capitalize() + " is already filled with wine, no need to ruin that.");
        return base.OnFillFrom(indirectObject);
    }

    protected override bool OnFillWith(Item indirectObject)
    {
        Say(TheDesc.Capitalize() + " is already filled with wine, no need to ruin that.");
        return base.OnFillWith(indirectObject);
    }

    protected override bool OnPutInto(Item indirectObject)
    {
        if (indirectObject is GroundFloor.WineGlass or GroundFloor.WineGlassWithWine or
            GroundFloor.WineGlassWithDruggedWine)
        {
            // The helper's result is ignored because the type check above already limits the
            // target to the three glass types UseWith handles.
            UseWith(indirectObject);
            return true;
        }

        return base.OnPutInto(indirectObject);
    }

    protected override bool OnPourInto(Item indirectObject)
    {
        if (indirectObject is GroundFloor.WineGlass or GroundFloor.WineGlassWithWine or
            GroundFloor.WineGlassWithDruggedWine)
        {
            UseWith(indirectObject);
            return true;
        }

        return base.OnPourInto(indirectObject);
    }

    private bool UseWith(Item indirectObject)
    {
        // Checked first: the sleeping pill turns this bottle into the drugged bottle instead of
        // pouring anything.
        if (indirectObject is GroundFloor.SleepingPill pill)
        {
            PutSleepingPillIntoBottle(pill);
            return true;
        }

        if (indirectObject is GroundFloor.WineGlass wineGlass)
        {
            // The empty WineGlass is exchanged for the WineGlassWithWine object found in game
            // state, and the bottle itself is not used up.
            GameState.SwapItems(wineGlass, GameState.Find<GroundFloor.WineGlassWithWine>());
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

        return false;
    }

    private void PutSleepingPillIntoBottle(GroundFloor.SleepingPill pill)
    {
        // The bottle is exchanged for DruggedWineBottle and the pill is removed before the
        // message, which still reads the descriptions of the swapped-out objects.
        GameState.SwapItems(this, GameState.Find<DruggedWineBottle>());
        GameState.RemoveItem(pill);

        Say($@"You drop {pill.TheDesc} into {TheDesc}, and shake it so it would dissolve.
						Drugged wine, et voila!");
        GameState.AddScore(2);
    }
}
