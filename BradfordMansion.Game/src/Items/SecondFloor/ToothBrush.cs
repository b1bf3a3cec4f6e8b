/*
 * A toothbrush that cleans the dirty silver medal. Using it on or with the dirty medal reaches
 * CleanMedal, and so does the medal's own clean-with handler. CleanMedal swaps the dirty medal for
 * the SilverMedal, prints the result and awards two points.
 */
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.GameEntities;

namespace BradfordMansion.Game.Items.SecondFloor;

[Words("tooth, brush toothbrush")]
public class ToothBrush : Item
{
	public ToothBrush() : base("ToothBrush")
    {
		this.ShortDescription = "toothbrush";
		this.LongDescription = @"A slightly used toothbrush.";
		this.ScoreForPickingUp = 1;
	}

    protected override bool OnUseOn(Item indirectObject)
    {
        if (indirectObject is DirtySilverMedal dirtyMedal)
        {
            CleanMedal(dirtyMedal);
            return true;
        }
        return base.OnUseOn(indirectObject);
    }
    protected override bool OnUseWith(Item indirectObject)
    {
		if (indirectObject is DirtySilverMedal dirtyMedal)
        {
            CleanMedal(dirtyMedal);
            return true;
        }
        return base.OnUseWith(indirectObject);
    }

    internal void CleanMedal(DirtySilverMedal dirtyMedal)
    {
        // The message reads its short description from the found silver medal, so it names the new
        // item rather than the dirty one.
        SilverMedal silverMedal = GameState.Find<SilverMedal>();
        GameState.SwapItems(dirtyMedal, silverMedal);
        Say($@"You use {TheDesc} to brush the {dirtyMedal.TheDesc}. It takes a few minutes, but the dirt comes off and the result is a rather shiny {silverMedal.GetShortDescription()}.");
        GameState.AddScore(2);
    }
}
