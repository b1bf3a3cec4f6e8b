/*
 * Tests the whole game: the opening screen, the short route to the end with its score, the soap
 * being refused by the cabinet, and a game saved midway then restored in a fresh engine. The route
 * is kept as two command scripts, split where the butler falls asleep. This lets the save test
 * stop there, restore, and play the rest.
 */
using StorytellerEngine.Services;
using StorytellerEngine.GameEntities;
using BradfordMansion.Game.Items.GroundFloor;
using Xunit;

namespace BradfordMansion.Tests;

public class GameTests
{
    // The short route through the game, cut where the butler has fallen asleep.
    private const string ShortRouteToSleepingButler = @"
pull rope
look
s
se
e
take glass
open cupboard
take key
w
sw
w
enter 924811 on keypad
open box
n
e
open box
take breaker
w
s
fix breaker
n
sw
open drawer
take pill
ne
d
turn on lightswitch
unlock door with key
e
put pill in bottle
pour bottle into glass
w
u
n
e
give glass to butler
look
look";

    /// <summary>
    /// The second half of the route, from the Foyer with the butler asleep to the end of the game.
    /// </summary>
    private const string ShortRouteRest = @"
u
e
n
take broken sconce
s
w
s
fix broken sconce
pull second sconce
pull fourth sconce
pull eighth sconce
pull ninth sconce
w
take ivory key
e
n
w
unlock tower door with ivory key
u
turn dial left to 14
turn dial right to 56
turn dial left to 37
open safe
take envelope
d
e
d
n
n";

    [Fact]
    public void TheGameStartsWithTheIntroductionInFrontOfTheMansion()
    {
        var session = new Session();

        Assert.Contains("# Introduction", session.Screen.Text);
        Assert.Contains("#In front of mansion", session.Screen.Text);
        Assert.Equal("FrontOfMansion", session.State.Player.Location.InternalId);
    }

    [Fact]
    public void TheShortRouteEndsTheGameWith26Points()
    {
        var session = new Session();
        // The two halves are played back to back in one session.
        session.Play(Session.Route(ShortRouteToSleepingButler));
        var end = session.Play(Session.Route(ShortRouteRest));

        Assert.Contains("THE END", end);
        Assert.Contains("You scored {yellow}26{} out of {yellow}74{} points", end);
        Assert.Contains("Press ENTER to exit the game.", end);
        // After the end the engine waits in the Ended state; one empty input then stops it.
        Assert.Equal(EngineState.Ended, session.Engine.State);

        session.Engine.ProcessInput("");
        Assert.False(session.Engine.IsEngineRunning);
    }

    [Fact]
    public void TheSoapBarIsNotPutIntoTheGlassCabinet_ButDissolvesInACupOfWater()
    {
        var session = new Session();
        var soap = session.State.Find<SmallSoapBar>()!;
        session.State.PutPlayerInLocation("DiningHall");
        // The soap is put straight into the player's contents in the dining hall, next to the
        // cabinet.
        session.State.Player.AddContent(soap);

        var refused = session.Play("put soap in cabinet");
        Assert.Contains("Maybe if you dissolved the soap in something?", refused);
        Assert.DoesNotContain("closed", refused);
        // The refusal is the hint about dissolving, not the closed-cabinet message, and the soap
        // stays with the player.
        Assert.Same(session.State.Player, soap.Container);

        // A cup from the cupboard to the south, filled at the tap, is what the soap can be put
        // into.
        session.Play("s", "open cupboard", "take cup", "fill cup from tap");
        Assert.Contains("You dissolve the small soapbar in the cup of water.", session.Play("put soap in cup"));
    }

    [Fact]
    public void AGameSavedMidRouteIsRestoredInAFreshEngine()
    {
        var storage = new MemoryStorage();
        var first = new Session(storage: storage);
        first.Play(Session.Route(ShortRouteToSleepingButler));
        first.Play("save mid");
        // Sorted, so the comparison with the restored inventory ignores order.
        var inventory = first.State.Player.Contents.Select(i => i.InternalId).OrderBy(i => i).ToArray();

        // A new Session gets a fresh engine; only the shared storage links it to the first.
        var second = new Session(storage: storage);
        var restored = second.Play("restore mid");

        Assert.Contains("Restoring {green}'mid'{}", restored);
        // Location, inventory, score, both flags and the unlocked cellar door must all come back.
        Assert.Equal("Foyer", second.State.Player.Location.InternalId);
        Assert.Equal(inventory, second.State.Player.Contents.Select(i => i.InternalId).OrderBy(i => i).ToArray());
        Assert.Equal(first.State.CurrentScore, second.State.CurrentScore);
        Assert.True(second.State.HasGameFlag("ButlerIsAsleep"));
        Assert.True(second.State.HasGameFlag("CellarCircuitBreakerFixed"));
        Assert.False(second.State.Find<Item>("WineCellarDoor")!.HasState(ItemState.Locked));

        // Finishing from the restored state must give the same 26 points as an uninterrupted play.
        var end = second.Play(Session.Route(ShortRouteRest));
        Assert.Contains("You scored {yellow}26{} out of {yellow}74{} points", end);
    }
}
