namespace StorytellerEngine.Services;

/// <summary>
/// Receives every input, every line written and every unhandled error.
/// </summary>
public interface IDebugService
{
    /// <summary>
    /// All methods return void, so implementations can only observe the engine.
    /// </summary>
    void OnParseCommand(string str);

    void OnWriteLine(string str);

    void OnException(Exception x);
}
