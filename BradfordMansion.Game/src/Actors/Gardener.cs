/*
 * Defines the gardener actor, who takes carrot seeds and a sack of potatoes in either order, and
 * hands over the shed key on the 'GiveShedKey' event. Each gift sets its own game flag, and when
 * both are set Accept sets GardenerSatisfied.
 */
using BradfordMansion.Game.Items.Cellar;
using BradfordMansion.Game.Items.Garden;
using BradfordMansion.Game.Items.GroundFloor;
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.Utils;

namespace BradfordMansion.Game.Actors;

[Words("old,gardener")]
public class Gardener : Actor
{
    public Gardener() : base(nameof(Gardener))
    {
        ShortDescription = "gardener";

        LongDescription = @"A tall man in his seventies is standing in front of you.
He has brown pants with many pockets for tools he seems to carry around. A round hat sits on
his head, silver hair is visible under the hat. He smiles friendly.";
    }

    protected override void OnEvent(string name)
    {
        // The GivenShedKey flag makes the handover happen only once even if the event is raised
        // again, so the 2 points are also awarded once.
        if (name == "GiveShedKey" && !HasItemFlag("GivenShedKey"))
        {
            var shedKey = GameState.Find<ShedDoorKey>();
            Say($"{TheDesc.Capitalize()} gives you {shedKey.TheDesc}.");
            GameState.AddScore(2);
            Say("");
            GameState.Player.AddContent(shedKey);
            SetItemFlag("GivenShedKey");
        }

        base.OnEvent(name);
    }

    public override bool CanAccept(Item item)
    {
        if (item is CarrotSeeds or SmallSackOfPotatoes)
        {
            return true;
        }

        return base.CanAccept(item);
    }

    public override void Accept(Item item)
    {
        if (item is CarrotSeeds)
        {
            if (GameState.HasGameFlag("PotatoGiven"))
            {
                SayAsActor("Thank you!");
            }
            else
            {
                SayAsActor("Thank you! Would you happen to have potatoes as well?");
            }

            GameState.SetGameFlag("CarrotGiven");
        }

        if (item is SmallSackOfPotatoes)
        {
            if (GameState.HasGameFlag("CarrotGiven"))
            {
                SayAsActor("Thank you!");
            }
            else
            {
                SayAsActor("Thank you! Would you happen to have carrot seeds as well?");
            }

            GameState.SetGameFlag("PotatoGiven");
        }

        // Example: seeds given first set CarrotGiven and ask for potatoes. Potatoes given later
        // find CarrotGiven, just say thanks and set PotatoGiven, and this check then sets
        // GardenerSatisfied.
        if (GameState.HasGameFlag("PotatoGiven") && GameState.HasGameFlag("CarrotGiven"))
        {
            GameState.SetGameFlag("GardenerSatisfied");
        }

        base.Accept(item);
    }
}
