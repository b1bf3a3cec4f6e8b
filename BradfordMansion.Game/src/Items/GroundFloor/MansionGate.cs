/*
 * Defines the closed mansion gate that ends the game. Passing through it triggers the engine's
 * ending only while the player carries the Bradford will. Otherwise the player is held back with a
 * message.
 */
using BradfordMansion.Game.Items.SecondFloor;
using StorytellerEngine;
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.GroundFloor;

[Words("metal mansion, gate gates")]
public class MansionGate : Door 
{
    public MansionGate() : base("MansionGate") 
    {
        ShortDescription = "mansion gate";
        LongDescription =
            @"An almost 3 meter high gate made of metal. It looks old. Having
				all sorts of gothic patterns to the bars that make up the gate
				means this was probably
				created during the late 19th century.";

        IsClosed();
    }

    public override bool CanEnter()
    {
        bool canEnter = true;

        // The base entry check runs only while the gate is closed, so an open gate skips it. A
        // failed base check returns before the will is considered.
        if (HasState(ItemState.Closed))
        {
            canEnter = base.CanEnter();
        }

        if (!canEnter)
        {
            return canEnter;
        }

        if (GameState.Player.IsCarrying(GameState.Find<BradfordWill>()))
        {
            GameContext.Instance.Engine.TheEnd();
            // Returns false even on the winning path, so normal movement does not go ahead after
            // TheEnd is called.
            return false;
        }
        Say("You are not yet done with your assignment, no point in leaving.");
        return false;
    }
}
