/*
 * Console UI integration hook that ignores every engine state change.
 */
using System;

using StorytellerEngine.Services;

namespace StorytellerEngine.Runtimes.Console;

public class ConsoleIntegrationService : IUIIntegrationService
{
    public void OnEngineStateChanged(EngineState state)
    {
    }
}
