/*
 * Appends a plain-text debug trace to a log file in the working directory: parsed commands
 * prefixed with '>', output lines as given, and exceptions framed by separator rules.
 */
using System;
using System.IO;

using StorytellerEngine.Services;

namespace StorytellerEngine.Runtimes.Console;

public class FileDebugService : IDebugService
{
    /// <summary>
    /// Built once per instance from the UTC time, so all writes from one instance land in the same
    /// file, which the first append creates.
    /// </summary>
    private readonly string LogName = string.Format("GameDebug_{0:yyyy-MM-dd}_{0:HH-mm-ss}.log", DateTime.UtcNow);

    public void OnParseCommand(string str) =>
        File.AppendAllText(LogName, ">" + str + "\n");

    public void OnWriteLine(string str) =>
        File.AppendAllText(LogName, str + "\n");

    public void OnException(Exception x)
    {
        File.AppendAllText(LogName, "========= Exception ================================\n");
        File.AppendAllText(LogName, x + "\n");
        File.AppendAllText(LogName, "====================================================\n");
    }
}
