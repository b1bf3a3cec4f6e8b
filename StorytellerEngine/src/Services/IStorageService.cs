namespace StorytellerEngine.Services;

/// <summary>
/// A flat store of named files: save games and the achievements.
/// </summary>
public interface IStorageService
{
    /// <summary>
    /// The pattern takes wildcards, as in "*.sav".
    /// </summary>
    string[] GetFiles(string pattern);

    bool Exists(string filename);

    byte[] LoadFile(string filename);

    void SaveFile(string filename, byte[] data);

    void RemoveFile(string filename);
}
