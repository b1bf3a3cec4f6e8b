/*
 * Maps the engine's storage calls directly onto files in the process's working directory, with
 * every file name resolved relative to it.
 */
using System.IO;

using StorytellerEngine.Services;

namespace StorytellerEngine.Runtimes.Console;

public class FileSystemStorageService : IStorageService
{
    /// <summary>
    /// Searches only the working directory itself, not subfolders, and the returned paths keep the
    /// "." directory prefix.
    /// </summary>
    public string[] GetFiles(string pattern) => Directory.GetFiles(".", pattern);

    public bool Exists(string filename) => File.Exists(filename);

    public byte[] LoadFile(string filename) => File.ReadAllBytes(filename);

    public void SaveFile(string filename, byte[] data) => File.WriteAllBytes(filename, data);

    public void RemoveFile(string filename)
    {
        if (Exists(filename))
        {
            File.Delete(filename);
        }
    }
}
