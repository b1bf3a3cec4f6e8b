/*
 * Defines the piece of raw meat, the only item the Dog class accepts in trade for the shovel.
 */
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.Cellar;

[Words("meat")]
public class MeatPiece : Item
{
    public MeatPiece() : base(nameof(MeatPiece))
    {
        ShortDescription = "piece of meat";
        LongDescription = "A piece of raw meat, salted.";
    }
}
