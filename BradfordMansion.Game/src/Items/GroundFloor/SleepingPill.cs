/*
 * Defines the sleeping pill, which turns a plain wine bottle into the drugged wine bottle.
 * Use-with, use-on and put-into all route a WineBottle target to the same helper and pass any
 * other target to the matching base handler.
 */
using BradfordMansion.Game.Items.Cellar;
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.GroundFloor;

[Words("sleeping,pill")]
public class SleepingPill : Item
{
    public SleepingPill() : base("SleepingPill")
    {
        ShortDescription = "sleeping pill";
        LongDescription = "A sleeping pill to help the user fall asleep.";
        ScoreForPickingUp = 1;
    }

    protected override bool OnUseWith(Item indirectObject)
    {
        if (indirectObject is WineBottle wine)
        {
            PutSleepingPillIntoWineBottle(wine);
            return true;
        }

        return base.OnUseWith(indirectObject);
    }

    protected override bool OnUseOn(Item indirectObject)
    {
        if (indirectObject is WineBottle wine)
        {
            PutSleepingPillIntoWineBottle(wine);
            return true;
        }

        return base.OnUseOn(indirectObject);
    }

    protected override bool OnPutInto(Item indirectObject)
    {
        if (indirectObject is WineBottle wine)
        {
            PutSleepingPillIntoWineBottle(wine);
            return true;
        }

        return base.OnPutInto(indirectObject);
    }

    private void PutSleepingPillIntoWineBottle(WineBottle wine)
    {
        // The bottle is swapped for the drugged bottle item found through game state, and the pill
        // is then removed from the game.
        GameState.SwapItems(wine, GameState.Find<DruggedWineBottle>());
        GameState.RemoveItem(this);
        Say($@"You drop {TheDesc} into {wine.TheDesc}, and shake it so it would dissolve.
						Drugged wine, et voila!");
        // Two points are awarded each time this path runs.
        GameState.AddScore(2);
    }
}
