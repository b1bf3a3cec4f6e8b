/*
 * Tests how items and locations behave in play: locked and transparent containers, a dark room,
 * shared scenery, surfaces and furniture, triggers, secret exits, and worn clothes across save and
 * restore. Most tests either walk from the start with typed commands through Session.Play, or move
 * the player with PutPlayerInLocation and set flags directly, then check the text that comes back.
 * InTheHouse plays the opening commands, and the other tests navigate from where they leave the
 * player.
 */
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameEntities.CommonItems;
using Xunit;

namespace BradfordMansion.Tests;

public class EntityTests
{
    private static Session InTheHouse()
    {
        var session = new Session();
        // These three commands take the player from the start into the house.
        session.Play("pull rope", "look", "s");
        return session;
    }

    [Fact]
    public void ALockedBoxOpensOnlyAfterItIsUnlocked()
    {
        var session = InTheHouse();
        session.Play("se", "sw", "w");

        // Open is refused while the box is locked. The keypad command unlocks it, after which open
        // and close both work.
        Assert.Contains("the circuit breaker box is locked", session.Play("open box"));
        session.Play("enter 924811 on keypad");
        Assert.Contains("You open the circuit breaker box.", session.Play("open box"));
        Assert.Contains("You close the circuit breaker box.", session.Play("close box"));
    }

    [Fact]
    public void TheContentOfAClosedTransparentContainerIsSeenButNotReached()
    {
        var session = InTheHouse();

        // Going west shows the knife through the glass, but take is refused because the cabinet is
        // closed.
        Assert.Contains("In the glass cabinet you see a dull carving knife.", session.Play("w"));
        Assert.Contains("You cannot currently reach the dull carving knife.", session.Play("take knife"));

        // The tower safe is the same case: its content is listed while it is shut, and it opens
        // only after the three dial turns.
        session.State.PutPlayerInLocation("Tower");
        Assert.Contains("In the metallic safe you see a large yellow envelope.", session.Play("look"));
        // Only the absence of "You open" is checked, not the wording of the refusal.
        Assert.DoesNotContain("You open", session.Play("open safe"));
        session.Play("turn dial left to 14", "turn dial right to 56", "turn dial left to 37");
        Assert.Contains("You open the metallic safe.", session.Play("open safe"));
        Assert.Contains("You take the large yellow envelope.", session.Play("take envelope"));
    }

    [Fact]
    public void ADarkRoomShowsItsLightSwitchButCannotBeCrossedUntilLit()
    {
        var session = InTheHouse();
        session.Play("w", "s");

        var dark = session.Play("d");
        Assert.Contains("It is very dark down here", dark);
        // The switch can be used in the dark but does nothing until the breaker flag is set.
        Assert.Contains("You flip the lightswitch but nothing happens.", session.Play("turn on lightswitch"));
        // Moving north is refused in the dark, and the player is still in the Cellar.
        Assert.Contains("too dark to see", session.Play("n"));
        Assert.Equal("Cellar", session.State.Player.Location.InternalId);

        // Sets the breaker flag directly instead of fixing it. The same switch then lights the
        // room and the north passage can be used.
        session.State.SetGameFlag("CellarCircuitBreakerFixed");
        Assert.Contains("The lights turn on.", session.Play("turn on lightswitch"));
        Assert.Contains("Passages lead north and south", session.Play("look"));
        session.Play("n");
        Assert.Equal("Larder", session.State.Player.Location.InternalId);
    }

    [Fact]
    public void CommonItemsAreFoundInsideOrOutsideAndCannotBeTaken()
    {
        var session = new Session();

        // Sky is found outside but not inside, and wall inside but not outside, checked before and
        // after entering.
        Assert.Contains("The sky is dark", session.Play("examine sky"));
        Assert.Contains("I don't see that here.", session.Play("examine wall"));

        session.Play("pull rope", "look", "s");
        Assert.Contains("They are just walls.", session.Play("examine wall"));
        Assert.Contains("I don't see that here.", session.Play("examine sky"));
        // The floor can be examined inside, but take is refused.
        Assert.Contains("The floor seems to be fixed in place", session.Play("take floor"));

        session.State.PutPlayerInLocation("Kitchen");
        Assert.Contains("The tap cannot be closed.", session.Play("close tap"));
    }

    [Fact]
    public void SurfacesAndChairsHoldWhatIsOnThem_AndChairsAndBedsAreUsedOnOrIn()
    {
        var session = new Session();

        session.State.PutPlayerInLocation("Pantry");
        Assert.Contains("On the shelves you see a small bag of carrot seeds.", session.Play("look"));

        session.State.PutPlayerInLocation("DiningHall");
        Assert.Contains("You sit on the chair.", session.Play("sit on chair"));
        session.Play("stand up");
        // After MakeSitIntoChair the chair answers sit with "in" instead of "on".
        session.State.Find<Chair>("DiningHallChair")!.MakeSitIntoChair();
        Assert.Contains("You sit in the chair.", session.Play("sit in chair"));
        session.Play("stand up");

        session.State.PutPlayerInLocation("MaidsRoom");
        // Lie in and lie on the bed count as the same pose, so the second is "already lying"; sit
        // is a different pose and is accepted.
        Assert.Contains("You lie in the bed.", session.Play("lie in bed"));
        Assert.Contains("You are already lying on the bed.", session.Play("lie on bed"));
        Assert.Contains("You sit on the bed.", session.Play("sit on bed"));
    }

    /// <summary>
    /// A test-only item that counts each Tick event and re-arms the trigger from inside its own
    /// handler.
    /// </summary>
    private class Clock : Item
    {
        public int Ticks;

        public Clock() : base("Clock") { }

        public void Start() => SetTrigger("Tick", 1);

        protected override void OnEvent(string name)
        {
            Ticks++;
            // Re-arming while Tick is firing must schedule it again; three waits must give three
            // ticks.
            SetTrigger("Tick", 1);
        }
    }

    [Fact]
    public void ATriggerSetAgainWhileItFiresFiresAgain()
    {
        var session = new Session();
        // The clock is never put in any location, yet its trigger still fires on each turn.
        var clock = new Clock();

        clock.Start();
        session.Play("wait", "wait", "wait");

        Assert.Equal(3, clock.Ticks);
    }

    [Fact]
    public void ASecretExitIsNotListed()
    {
        var session = new Session();
        session.State.PutPlayerInLocation("MusicRoom");

        // The exits list shows north but not the secret west exit, and w is refused as if no exit
        // were there.
        var exits = session.Play("exits");

        Assert.Contains("north", exits);
        Assert.DoesNotContain("west", exits);
        Assert.Contains("You cannot go that way!", session.Play("w"));
    }

    [Fact]
    public void WornClothesAreWornAgainAfterASaveIsRestored()
    {
        // Both sessions share one storage, so the second can restore what the first saved.
        var storage = new MemoryStorage();
        var first = new Session(storage: storage);
        // The coat is put straight into the player's contents instead of being found in the house.
        first.State.Player.AddContent(first.State.Find<Item>("CoatOfLordBradford")!);
        first.Play("wear coat", "save worn");

        var second = new Session(storage: storage);
        second.Play("restore worn");

        // Restore brings back the worn list and the WearingCoatOfBradford flag that wearing the
        // coat set.
        Assert.Equal(new[] { "CoatOfLordBradford" }, second.State.Player.Worn!.Select(w => w.InternalId));
        Assert.True(second.State.HasGameFlag("WearingCoatOfBradford"));

        var save = second.State.Save();
        // Editing the knife's saved container to Foyer makes Restore throw
        // InvalidOperationException.
        save.Objects["SharpenedCarvingKnife"].ObjectState["Container"] = "Foyer";
        Assert.Throws<InvalidOperationException>(() => second.State.Restore(save));
    }
}
