/*
 * Plays a tiny world described by JSON files embedded in the test assembly, and checks that
 * loading fails clearly for an unknown entity type. JsonWorldGame plugs into the engine through
 * GameLib, with JsonWorldInfo naming Hall as the start room, and builds its world with LoadFrom on
 * its own assembly. The failure test builds an in-memory assembly carrying one bad resource and
 * calls LoadFrom for it through reflection, against a session's GameState.
 */
using System.Reflection;
using System.Reflection.Emit;
using System.Reflection.Metadata;
using System.Reflection.Metadata.Ecma335;
using System.Reflection.PortableExecutable;
using System.Runtime.Loader;
using System.Text;
using StorytellerEngine;
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary;
using Xunit;

namespace BradfordMansion.Tests;

/// <summary>
/// A small game whose world is the JSON embedded in this assembly (JsonWorld/*.json).
/// </summary>
public class JsonWorldGame : GameLib
{
    public override IGameInformation Info { get; } = new JsonWorldInfo();

    /// <summary>
    /// The type argument picks the assembly whose resources are read, here this test assembly.
    /// </summary>
    public override void InitializeGameWorld(GameState game) => game.LoadFrom<JsonWorldGame>();
}

public class JsonWorldInfo : IGameInformation
{
    /// <summary>
    /// The world has no points to earn, so the maximum score is 0.
    /// </summary>
    public int MaxScore => 0;
    public string StartroomName => "Hall";
    public string Title => "JSON world";
    public string Version => "1";
    public string SaveGameVersion => "JSONWORLD_1";
    public string Credits => "";
    public string Copyright => "";
    public string GetIntroText() => "# JSON world";
    public string GetEpilogueText() => "";
    public bool HasAchievements => false;
    public IEnumerable<Achievement> Achievements => new Achievement[0];
    public IDictionary<string, string> HelpTopics { get; } = new Dictionary<string, string>();
}

public class JsonWorldTests
{
    [Fact]
    public void TheJsonWorldIsPlayedWithTypedCommands()
    {
        // Session takes the game to run; its first screen is the Hall, with the jar on the shelf.
        var session = new Session(new JsonWorldGame());
        Assert.Contains("#Hall", session.Screen.Text);
        Assert.Contains("On the shelf you see an empty jar.", session.Screen.Text);

        Assert.Contains("#Study", session.Play("n"));
        Assert.Contains("You take the brass key.", session.Play("take key"));
        // Equal pins the whole two-line answer to drink, not just part of it.
        Assert.Equal("You drink the cold tea.\nYou cannot drink the cold tea.", session.Play("drink tea"));
        Assert.Contains("#Hall", session.Play("s"));
        Assert.Contains("The oak door is locked.", session.Play("open door"));
        // The key taken in the Study unlocks the Hall's door, which then opens east to the Pantry.
        Assert.Contains("You unlock the oak door with the brass key.", session.Play("unlock door with key"));
        Assert.Contains("You open the oak door.", session.Play("open door"));

        var pantry = session.Play("e");
        Assert.Contains("#Pantry", pantry);
        Assert.Contains("The cook is here.", pantry);
        Assert.Contains("You open the wooden chest.", session.Play("open chest"));
        Assert.Contains("You take the silver coin.", session.Play("take coin"));
        // The coin object itself must now be held by the player.
        Assert.Same(session.State.Player, session.State.Find<Item>("Coin")!.Container);

        Assert.Contains("Seventeen jars... what is it?", session.Play("talk to cook"));
        // The cook's dialog offers two options: 1 answers and returns to the menu, 2 ends the
        // conversation, and the player stays in the Pantry.
        Assert.Equal(new[] { "Is this your coin?", "Never mind." }, session.Screen.Options.Select(o => o.Text));
        Assert.Contains("Keep it, I have jars to count.", session.Play("1"));
        Assert.Contains("Goodbye.", session.Play("2"));
        Assert.Empty(session.Screen.Options);
        Assert.Equal("Pantry", session.State.Player.Location.InternalId);
    }

    [Fact]
    public void AnEntityOfAnUnknownTypeFailsNamingItsFile()
    {
        // LoadFrom<T> reads every .json of T's assembly, so the bad entity comes in an assembly of its own.
        var badWorld = AssemblyWithResource("BadWorld.Lantern.json", @"{ ""type"": ""Lantern"", ""properties"": { ""sdesc"": ""lantern"", ""ldesc"": ""A lantern."" } }");
        // MakeGenericMethod binds LoadFrom to the BadWorld type, so it reads that assembly's
        // resources. The type exists only at run time, which is why reflection is needed.
        var loadFrom = typeof(GameEntityLoader).GetMethod(nameof(GameEntityLoader.LoadFrom))!.MakeGenericMethod(badWorld.GetType("BadWorld")!);
        var session = new Session(new JsonWorldGame());

        // DoNotWrapExceptions lets the loader's own exception reach Assert.Throws instead of a
        // TargetInvocationException.
        var ex = Assert.Throws<InvalidOperationException>(() => loadFrom.Invoke(null, BindingFlags.DoNotWrapExceptions, null, new object[] { session.State }, null));

        Assert.Equal("Could not load \"BadWorld.Lantern.json\"", ex.Message);
        // The outer message names the resource and the inner NotSupportedException names the
        // unknown type.
        Assert.IsType<NotSupportedException>(ex.InnerException);
        Assert.Contains("Lantern", ex.InnerException.Message);
    }

    /// <summary>
    /// An in-memory assembly with one public type, BadWorld, and one embedded resource.
    /// </summary>
    private static Assembly AssemblyWithResource(string resourceName, string content)
    {
        // PersistedAssemblyBuilder lets the metadata be written out as a PE image, which is where
        // the manifest resource is added.
        var builder = new PersistedAssemblyBuilder(new AssemblyName("BadWorld"), typeof(object).Assembly);
        // CreateType completes the empty public type whose name LoadFrom's type argument will use.
        builder.DefineDynamicModule("BadWorld").DefineType("BadWorld", TypeAttributes.Public).CreateType();
        // Returns the metadata builder plus the IL and field-data streams the image serializer
        // needs.
        var metadata = builder.GenerateMetadata(out var il, out var fieldData);

        var resources = new BlobBuilder();
        var bytes = Encoding.UTF8.GetBytes(content);
        // Offset 0, because this single resource starts at the beginning of the resources blob.
        metadata.AddManifestResource(ManifestResourceAttributes.Public, metadata.GetOrAddString(resourceName), default, 0);
        // A managed resource is stored as a 4-byte length followed by its bytes.
        resources.WriteInt32(bytes.Length);
        resources.WriteBytes(bytes);

        var image = new BlobBuilder();
        new ManagedPEBuilder(PEHeaderBuilder.CreateLibraryHeader(), new MetadataRootBuilder(metadata), il, fieldData, managedResources: resources).Serialize(image);
        // Loads the image from memory into its own collectible context, so nothing is written to
        // disk and the context can be unloaded.
        return new AssemblyLoadContext("BadWorld", isCollectible: true).LoadFromStream(new MemoryStream(image.ToArray()));
    }
}
