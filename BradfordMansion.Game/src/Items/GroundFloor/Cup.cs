/*
 * An empty cup that becomes the cup of water when filled from, used with or used on a water tap. A
 * plain fill asks for a source instead of picking one.
 */
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameEntities.CommonItems;

namespace BradfordMansion.Game.Items.GroundFloor;

[Words("porcelain, cup")]
public class Cup : Item
{
	public Cup() : base("Cup")
    {
		this.ShortDescription = "cup";
		this.LongDescription = @"A porcelain cup. It is empty.";
		this.ScoreForPickingUp = 1;
	}

    protected override bool OnFill()
    {
		Say($"Please be more specific, how, what or from where do you want to fill {TheDesc} with?");
		return true;
    }
	protected override bool OnFillFrom(Item indirectObject)
	{
		if (indirectObject is WaterTap) { FillCupWithWater(); return true; }
		return base.OnFillFrom(indirectObject);
	}
	protected override bool OnUseWith(Item indirectObject)
	{
		if (indirectObject is WaterTap) { FillCupWithWater(); return true; }
		return base.OnUseWith(indirectObject);
	}
	protected override bool OnUseOn(Item indirectObject)
	{
		if (indirectObject is WaterTap) { FillCupWithWater(); return true; }
		return base.OnUseOn(indirectObject);
	}   
	/// <summary>
	/// Puts the single CupOfWater instance in place of this cup, in whatever container holds it.
	/// This keeps the result wherever the cup was, whether in the inventory or in a room.
	/// </summary>
	private void FillCupWithWater()
    {
	    Say($"You fill {TheDesc} with water.");
		CupOfWater cupOfWater = GameState.Find<CupOfWater>();
		Container parentContainer = Container;
		parentContainer.RemoveContent(this);
		parentContainer.AddContent(cupOfWater);
		// The flag is stored on this cup object. If the same cup object is filled again, the
		// player gets no extra point.
		if (!HasItemFlag("FilledWithWater"))
		{
			SetItemFlag("FilledWithWater");
			GameState.AddScore(1);
		}
	}
}
