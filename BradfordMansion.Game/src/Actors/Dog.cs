/*
 * Defines the dog actor, which holds the shovel until it is given the piece of meat. While it
 * carries the shovel, idle turns print a chewing line, throttled by the ShovelChewing flag and
 * trigger. Accepting the MeatPiece removes the meat, puts the shovel in the dog's location and
 * awards 2 points.
 */
using BradfordMansion.Game.Items.Cellar;
using BradfordMansion.Game.Items.Garden;
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Actors;

[Words("dog")]
public class Dog : Actor
{
    public Dog() : base(nameof(Dog))
    {
        ShortDescription = "dog";
        LongDescription = "A dangerous looking dog.";
    }

    public override void ExplainWhyCannotRemove(Item item)
    {
        Say($"The dog growls angrily as you get closer - it will not let go of {item.TheDesc} that easily!");
    }

    public override void OnIdle()
    {
        var shovel = GameState.Find<Shovel>();

        // The flag suppresses repeats until the 'ShovelChewing' trigger fires and OnEvent clears
        // it.
        if (IsCarrying(shovel) && !HasItemFlag("ShovelChewing"))
        {
            Say($"The dog has in his mouth {shovel.ADesc}, and chews on it happily.");
            SetItemFlag("ShovelChewing");
            SetTrigger("ShovelChewing", 5);
        }
    }

    protected override void OnEvent(string name)
    {
        if (name == "ShovelChewing")
        {
            UnsetItemFlag("ShovelChewing");
        }

        base.OnEvent(name);
    }

    public override bool CanAccept(Item item)
    {
        if (item is MeatPiece)
        {
            return true;
        }

        return base.CanAccept(item);
    }

    public override void Accept(Item item)
    {
        if (item is MeatPiece meatPiece)
        {
            Say("The dog wiggles his tail, drops the shovel to the ground and gladly accepts the meat. It eats it in one go.");
            GameState.RemoveItem(meatPiece);
            var shovel = GameState.Find<Shovel>();
            Location.AddContent(shovel);
            GameState.AddScore(2);
        }

        // Runs for every item, including the meat handled above.
        base.Accept(item);
    }
}
