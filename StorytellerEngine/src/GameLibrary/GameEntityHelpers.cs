using StorytellerEngine.Dialog;

namespace StorytellerEngine.GameLibrary;

public static class GameEntityHelpers
{
    /// <summary>
    /// The embedded .json resources of T's assembly, one game entity each.
    /// </summary>
    public static IEnumerable<(string Name, string Content)> LoadAllGameEntitiesFromAssembly<T>()
    {
        var assembly = typeof(T).Assembly;
        // Only the extension is matched, case-insensitively. Each resource is read whole, and only
        // as the caller enumerates.
        foreach (var name in assembly.GetManifestResourceNames().Where(n => n.EndsWith(".json", StringComparison.OrdinalIgnoreCase)))
        {
            using var reader = new StreamReader(assembly.GetManifestResourceStream(name));
            yield return (name, reader.ReadToEnd());
        }
    }

    /// <summary>
    /// The dialog in the embedded resource of the type's assembly whose name ends with the given name.
    /// </summary>
    public static ActorDialog LoadActorDialogFromEmbeddedResource(Type assemblyType, string resourceName)
    {
        var assembly = assemblyType.Assembly;
        // Single throws unless exactly one resource name ends with resourceName, so the given
        // suffix must be unique in the assembly.
        var name = assembly.GetManifestResourceNames().Single(n => n.EndsWith(resourceName));
        return ActorDialog.Load(assembly.GetManifestResourceStream(name));
    }
}
