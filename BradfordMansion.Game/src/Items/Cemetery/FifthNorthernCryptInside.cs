/*
 * Declares the crypt's hidden inner container. It has no parser words and no description, is
 * marked secret and closable, and starts closed. Forcing the fifth northern crypt clears that
 * closed state.
 */
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.Cemetery;

[Words("", Empty = true)]
public class FifthNorthernCryptInside : Container
{
    public FifthNorthernCryptInside() : base("FifthNorthernCryptInside")
    {
        ShortDescription = "fifth northern crypt";
        LongDescription = "";
        Flags |= (ItemFlags.NODESC | ItemFlags.Secret | ItemFlags.Closable);
        SetState(ItemState.Closed);
    }
}
