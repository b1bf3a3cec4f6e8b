/*
 * Defines the small sack full of potatoes, which comes from putting potatoes into the empty sack
 * and is accepted by the gardener; opening and closing it are refused with a message.
 */
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.Cellar;

[Words("small potato,bag sack potatoes")]
public class SmallSackOfPotatoes : Item
{
    public SmallSackOfPotatoes() : base(nameof(SmallSackOfPotatoes))
    {
        ShortDescription = "small sack full of potatoes";
        LongDescription = "It is a small sack that is full of potatoes.";
    }

    protected override bool OnOpen()
    {
        Say("No need to open it, you would just loose some potatoes.");
        return true;
    }

    protected override bool OnClose()
    {
        Say("The bag is already closed.");
        return true;
    }
}
