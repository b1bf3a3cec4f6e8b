/*
 * Checks engine services outside the game rules: quitting through a Session, how the console
 * screen writes a heading, and the encrypting storage wrapper, both on raw bytes and as the store
 * behind saving and restoring a game. The console test swaps System.Console.Out for a StringWriter
 * and puts it back in a finally block, so later tests still write to the real console even if the
 * write throws.
 */
using System.Text;
using StorytellerEngine.Runtimes.Console;
using StorytellerEngine.Services;
using Xunit;

namespace BradfordMansion.Tests;

public class ServicesTests
{
    [Fact]
    public void QuitSaysByeAndEndsTheEngine()
    {
        var session = new Session();

        Assert.True(session.Engine.IsEngineRunning);
        Assert.Contains("Bye!", session.Play("quit"));
        Assert.False(session.Engine.IsEngineRunning);
        Assert.Equal(EngineState.Terminated, session.Engine.State);
    }

    [Fact]
    public void TheConsoleScreenEndsTheWordsBeforeAHeading()
    {
        var console = System.Console.Out;
        var output = new StringWriter();
        System.Console.SetOut(output);
        try
        {
            new StdInOutScreenService().WriteLine("Some words\n#Heading");
        }
        finally
        {
            System.Console.SetOut(console);
        }

        // Splitting on newlines with empty entries removed and trimmed ignores blank lines and
        // spacing, so this only checks that the heading lands on its own line and is written
        // without its leading '#'.
        Assert.Equal(new[] { "Some words", "Heading" }, output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
    }

    [Fact]
    public void TheEncryptingWrapperStoresUnreadableBytesThatLoadBackEqual()
    {
        var inner = new MemoryStorage();
        var storage = new EncryptingStorageWrapperService(inner);
        var data = Encoding.UTF8.GetBytes("{\"SaveGameVersion\":\"BRADFORD_1.1\",\"CurrentScore\":26}");

        storage.SaveFile("one.sav", data);

        Assert.True(storage.Exists("one.sav"));
        // Reading the inner store's bytes as UTF-8 must not show the plain key name, so the
        // wrapper changes the data before passing it down.
        Assert.DoesNotContain("SaveGameVersion", Encoding.UTF8.GetString(inner.Files["one.sav"]));
        Assert.Equal(data, storage.LoadFile("one.sav"));
        // GetFiles passes the pattern through to MemoryStorage, which matches keys ending in
        // ".sav" once the '*' is trimmed.
        Assert.Equal(new[] { "one.sav" }, storage.GetFiles("*.sav"));
        storage.RemoveFile("one.sav");
        Assert.False(inner.Exists("one.sav"));
    }

    [Fact]
    public void AGameSavedThroughTheWrapperRestoresThroughIt()
    {
        // Both sessions share this one wrapper over the same memory store, so the second engine
        // finds the save the first one wrote.
        var storage = new EncryptingStorageWrapperService(new MemoryStorage());
        var first = new Session(storage: storage);
        first.Play("pull rope", "look", "s", "save one");

        var second = new Session(storage: storage);
        Assert.True(second.Engine.IsSavedGame("one"));
        second.Engine.RestoreSavedGame("one");

        Assert.Contains("Restoring {green}'one'{}", second.Screen.Text);
        Assert.Equal("Foyer", second.State.Player.Location.InternalId);
    }
}
