/*
 * Lets a host UI follow the engine's lifecycle through one callback that receives each new
 * EngineState.
 */
namespace StorytellerEngine.Services;

public interface IUIIntegrationService
{
    void OnEngineStateChanged(EngineState state);
}

public enum EngineState
{
    Uninitialized,
    Running,
    Ended,
    Terminated
}
