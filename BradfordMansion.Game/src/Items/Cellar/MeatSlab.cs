/*
 * Defines the large meat slab as a scenery prop with a plain description and no behaviour of its
 * own.
 */
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.Cellar;

[Words("meat meatslab")]
public class MeatSlab : Prop
{
    public MeatSlab() : base(nameof(MeatSlab))
    {
        ShortDescription = "meatslab";
        LongDescription = "A large slab of meat.";
        Flags |= ItemFlags.Scenery;
    }
}
