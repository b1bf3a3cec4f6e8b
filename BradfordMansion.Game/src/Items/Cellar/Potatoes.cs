/*
 * Defines the pile of potatoes, which cannot be taken directly but fills the small sack when put
 * into it.
 */
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.Cellar;

[Words("potato potatoes")]
public class Potatoes : Prop
{
    public Potatoes() : base(nameof(Potatoes))
    {
        ShortDescription = "a pile of potatoes";
        LongDescription = "A big pile of potatoes.";
    }

    /// <summary>
    /// Returning true marks the take as handled, so the pile never reaches the base take.
    /// </summary>
    protected override bool OnTake()
    {
        Say("So what now, you want to carry around potatoes? No way. Find something to put them into.");
        return true;
    }

    protected override bool OnPutInto(Item indirectObject)
    {
        if (indirectObject is GroundFloor.SmallSack smallSack)
        {
            Say("You fill the sack with potatoes.");
            // The empty sack is swapped for SmallSackOfPotatoes while the pile itself stays, and 1
            // point is awarded.
            GameState.SwapItems(smallSack, GameState.Find<SmallSackOfPotatoes>());
            GameState.AddScore(1);
            return true;
        }

        return base.OnPutInto(indirectObject);
    }
}
