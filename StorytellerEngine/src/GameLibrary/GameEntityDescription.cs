using StorytellerEngine.GameEntities;

namespace StorytellerEngine.GameLibrary;

/// <summary>
/// One game entity described in JSON, read by <see cref="GameEntityLoader"/>.
/// </summary>
public class GameEntityDescription
{
    /// <summary>
    /// The name of the entity class.
    /// </summary>
    public string Type { get; set; }

    /// <summary>
    /// Optional; when missing, the loader derives a unique id from the sdesc property.
    /// </summary>
    public string Id { get; set; }

    /// <summary>
    /// Word definitions in the "adjectives, nouns" form of the DSL.
    /// </summary>
    public string[] Words { get; set; }

    /// <summary>
    /// The settings of the entity; sdesc and ldesc are required.
    /// </summary>
    public Dictionary<string, string> Properties { get; set; } = new();

    public Dictionary<RoomDirections, Room.RoomExit> Exits { get; set; }

    /// <summary>
    /// Child entities, loaded recursively and placed inside this one; the loader throws if this
    /// entity is not a container.
    /// </summary>
    public GameEntityDescription[] Contents { get; set; }

    public string GetProperty(string name, string defaultValue = null) =>
        Properties.TryGetValue(name, out var value) ? value : defaultValue;

    /// <summary>
    /// A missing key gives the default, and so does an unparsable value, e.g. "yes" for a bool or
    /// "3.5" for an int.
    /// </summary>
    public bool GetBoolProperty(string name, bool defaultValue) =>
        bool.TryParse(GetProperty(name), out var value) ? value : defaultValue;

    public int GetIntProperty(string name, int defaultValue) =>
        int.TryParse(GetProperty(name), out var value) ? value : defaultValue;
}
