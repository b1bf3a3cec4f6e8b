/*
 * A travel-through room that refuses entry with the standard cannot-go message until the
 * SecretPassageOpened game flag is set. Once the flag is set, it defers to the base check.
 */
using StorytellerEngine;
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.GameEntities;

namespace BradfordMansion.Game.Items.SecondFloor;

public class SecretPassage : TravelThroughRoom
{
    public SecretPassage() : base("SecretPassage")
    {
        Flags |= ItemFlags.SilentContainer;
    }
    public override bool CanEnter()
    {
        if (!GameState.HasGameFlag("SecretPassageOpened"))
        {
            Item.Say(GameMessages.YouCannotGoThatWay);
            return false;
        }
        return base.CanEnter();
    }
}
