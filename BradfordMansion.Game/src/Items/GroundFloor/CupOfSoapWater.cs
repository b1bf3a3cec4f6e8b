/*
 * A cup of soapy water that unlocks the glass cabinet by lubricating its hinges. Using it with the
 * cabinet or its hinge ends in Lubricate. So does pouring it into or onto the hinge. Pouring it on
 * anything else is refused, and filling it from the tap reports that it is already full. Lubricate
 * clears the cabinet's Locked state, awards two points and swaps this item for the Cup, so the
 * chain returns to the empty cup.
 */
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.GameEntities.CommonItems;

namespace BradfordMansion.Game.Items.GroundFloor;

[Words("soap soapy water porcelain, cup water")]
public class CupOfSoapWater : Item
{
	public CupOfSoapWater() : base("CupOfSoapWater")
    {
		this.ShortDescription = "cup of soap water";
		this.LongDescription = @"A porcelain cup, that contains soapy water.";
	}

    protected override bool OnUseWith(Item indirectObject)
    {
        if (indirectObject is WaterTap) { Say("It is already filled."); return true; }
        if (indirectObject is GlassCabinet gc) { Lubricate(gc); return true; }
        // The hinge is a separate item, so the cabinet is looked up from game state instead of
        // taken from the argument.
        if (indirectObject is GlassCabinetHinge) 
        { 
            GlassCabinet cabinet = GameState.Find<GlassCabinet>();
            Lubricate(cabinet);
            return true;
        }
        return base.OnUseWith(indirectObject);
    }
    protected override bool OnPourInto(Item indirectObject)
    {
        if (indirectObject is GlassCabinetHinge) 
        { 
            GlassCabinet cabinet = GameState.Find<GlassCabinet>();
            Lubricate(cabinet);
            return true; 
        }
        Say($"I don't think I should pour {TheDesc} into {indirectObject.TheDesc}.");
        return true;
    }
    protected override bool OnPourOnto(Item indirectObject)
    {
        if (indirectObject is GlassCabinetHinge) 
        { 
            GlassCabinet cabinet = GameState.Find<GlassCabinet>();
            Lubricate(cabinet);
            return true; 
        }
        Say($"I don't think I should pour {TheDesc} onto {indirectObject.TheDesc}.");
        return true;
    }
    internal void Lubricate(GlassCabinet cabinet)
    {
        // Once the swap replaces this item, this path cannot run a second time through it.
        cabinet.UnsetState(ItemState.Locked);
        Say($"You lubricate {cabinet.TheDesc} hinges with the soap water.");
        GameState.AddScore(2);
        Cup cup = GameState.Find<Cup>();
        GameState.SwapItems(this, cup);
    }
    
    protected override bool OnFillFrom(Item indirectObject)
    {
		if (indirectObject is WaterTap) { Say("It is already filled."); return true; }
        return base.OnFillFrom(indirectObject);
    }
}
