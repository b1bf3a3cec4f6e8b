/*
 * Defines the shovel, whose dig-with handler gives the player the garden gate key the first time
 * they dig in the vegetable garden.
 */
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;
using BradfordMansion.Game.Rooms.Garden;

namespace BradfordMansion.Game.Items.Garden;

[Words("shovel")]
public class Shovel : Item
{
    public Shovel() : base("Shovel")
    {
        ShortDescription = "shovel";
        LongDescription = "A standard garden shovel.";
    }

    protected override bool OnDigWith()
    {
        // The player's location is compared with the vegetable garden room found through game
        // state. Digging anywhere else only gets a warning.
        if (GameState.Player.Location == GameState.Find<VegetableGarden>())
        {
            // DiggedInGarden guards the reward, so the key and the 2 points are given only once.
            if (GameState.HasGameFlag("DiggedInGarden"))
            {
                Say("You dig around the garden, and find nothing of interest.");
            }
            else
            {
                GameState.SetGameFlag("DiggedInGarden");
                GardenGateKey gardenKey = GameState.Find<GardenGateKey>();
                // The doubled braces in the interpolated string produce literal {white} and {}
                // markers around the key's name.
                Say(
                    $"You dig around the garden, and find {{white}}{gardenKey.ADesc},{{}} which you put into your pocket.");

                GameState.AddScore(2);
                // The key is added straight to the player's contents, with no separate pick-up
                // step.
                GameState.Player.AddContent(gardenKey);
            }
        }
        else
        {
            Say("This is not really a good place to dig, you probably shouldn't try to make any holes here.");
        }

        return true;
    }
}
