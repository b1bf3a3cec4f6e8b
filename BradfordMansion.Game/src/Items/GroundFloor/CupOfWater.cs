/*
 * A water-filled cup, the middle step between the empty cup and the soap-water cup.
 */
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.GameEntities.CommonItems;

namespace BradfordMansion.Game.Items.GroundFloor;

[Words("water porcelain, cup")]
public class CupOfWater : Item
{
	public CupOfWater() : base("CupOfWater")
    {
		this.ShortDescription = "cup of water";
		this.LongDescription = @"A porcelain cup filled with water.";
	}

	protected override bool OnUseWith(Item indirectObject)
    {
		if (indirectObject is WaterTap) { Say("It is already filled."); return true; }

		// Using it with the small soap bar swaps this cup for the CupOfSoapWater. It also removes
		// the soap bar from the game, which consumes the bar for one point.
		if (indirectObject is SmallSoapBar ssb)
        {
            CupOfSoapWater cupOfSoapWater = GameState.Find<CupOfSoapWater>();
            GameState.SwapItems(this, cupOfSoapWater);
            GameState.RemoveItem(ssb);
            Say($"You dissolve {ssb.TheDesc} in {TheDesc}.");
            GameState.AddScore(1);
            return true;
        }
		return base.OnUseWith(indirectObject);
    }
    
    /// <summary>
    /// Filling from the tap again only reports that the cup is full.
    /// </summary>
    protected override bool OnFillFrom(Item indirectObject)
    {
		if (indirectObject is WaterTap) { Say("It is already filled."); return true; }
        return base.OnFillFrom(indirectObject);
    }
}
