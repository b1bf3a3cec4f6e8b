/*
 * Defines the glass of plain wine, produced from the empty glass and a plain bottle. Filling it
 * from or with either wine bottle only reports that it is already full, with the description
 * capitalized to start the sentence. Other items go to the base handling.
 */
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.Utils;
using BradfordMansion.Game.Items.Cellar;

namespace BradfordMansion.Game.Items.GroundFloor;

[Words("wine,glass")]
public class WineGlassWithWine : Item
{
    public WineGlassWithWine() : base("WineGlassWithWine")
    {
        ShortDescription = "wine glass";
        LongDescription = "A nice and tall wine glass, perfect for serving wine. It is currently full of wine.";
    }

    protected override bool OnFillFrom(Item indirectObject)
    {
        if ((indirectObject is WineBottle) || (indirectObject is DruggedWineBottle))
        {
            Say(TheDesc.Capitalize() + " is already full of wine.");
            return true;
        }

        return base.OnFillFrom(indirectObject);
    }

    protected override bool OnFillWith(Item indirectObject)
    {
        if ((indirectObject is WineBottle) || (indirectObject is DruggedWineBottle))
        {
            Say(TheDesc.Capitalize() + " is already full of wine.");
            return true;
        }

        return base.OnFillFrom(indirectObject);
    }
}
