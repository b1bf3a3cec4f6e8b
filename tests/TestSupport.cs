using StorytellerEngine;
using StorytellerEngine.GameLibrary;
using StorytellerEngine.Services;
using Xunit;

// GameContext.Instance is one per process: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BradfordMansion.Tests;

/// <summary>
/// A screen that keeps what the engine writes.
/// </summary>
public class TestScreen : IScreenService
{
    /// <summary>
    /// Session.Play clears this before each call, so Text holds only the latest answer.
    /// </summary>
    public List<string> Lines { get; } = new();
    public List<DialogOption> Options { get; } = new();

    public string Text => string.Join("\n", Lines);

    public bool SupportPausing => true;

    public void WriteLine(string str) => Lines.Add(str);

    public void SetTitle(string title, string roomname, int currentScore, int maxScore, int numberOfAchievements) { }

    public void ShowDialogOptions(ICollection<DialogOption> options)
    {
        Options.Clear();
        Options.AddRange(options);
    }

    public void HideDialogOptions() => Options.Clear();

    public void ShowPrompt() { }

    public void ShowQuestionPrompt() { }
}

/// <summary>
/// Files kept in memory.
/// </summary>
public class MemoryStorage : IStorageService
{
    public Dictionary<string, byte[]> Files { get; } = new();

    /// <summary>
    /// Only leading '*' characters are stripped, then names are matched by ending: "*.sav" matches
    /// "one.sav".
    /// </summary>
    public string[] GetFiles(string pattern) => Files.Keys.Where(f => f.EndsWith(pattern.TrimStart('*'))).ToArray();

    public bool Exists(string filename) => Files.ContainsKey(filename);

    /// <summary>
    /// A name that was never saved throws KeyNotFoundException.
    /// </summary>
    public byte[] LoadFile(string filename) => Files[filename];

    public void SaveFile(string filename, byte[] data) => Files[filename] = data;

    public void RemoveFile(string filename) => Files.Remove(filename);
}

/// <summary>
/// A game started as Program.cs starts it, played with typed commands.
/// </summary>
public class Session
{
    public Engine Engine { get; }
    public TestScreen Screen { get; } = new();
    public IStorageService Storage { get; }

    /// <summary>
    /// Passing another session's Storage lets this one see its saves and achievements.
    /// </summary>
    public Session(GameLib? game = null, IStorageService? storage = null)
    {
        Storage = storage ?? new MemoryStorage();
        Engine = Engine.Create(game ?? new BradfordMansion.Game.Game(), Screen, Storage);
        // The intro is written here, and the first Play clears it.
        Engine.StartNewGame();
    }

    public GameState State => Engine.Context.GameState;

    /// <summary>
    /// Plays the commands and returns what the game wrote in answer.
    /// </summary>
    public string Play(params string[] commands)
    {
        Screen.Lines.Clear();
        Engine.RunAutomation(commands);
        return Screen.Text;
    }

    /// <summary>
    /// The commands of a route, one a line.
    /// </summary>
    public static string[] Route(string text) => text.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
}
