namespace StorytellerEngine.Services;

/// <summary>
/// The screen the engine writes to. Text carries the engine's markup: {color}...{} spans, a line starting
/// with # is a heading, a line that is only $ is a line break.
/// </summary>
public interface IScreenService
{
    bool SupportPausing { get; }

    void WriteLine(string str);

    /// <summary>
    /// The score and the achievement count are shown alongside the title and room name.
    /// </summary>
    void SetTitle(string title, string roomname, int currentScore, int maxScore, int numberOfAchievements);

    /// <summary>
    /// Each option is shown with its DialogOption.Number.
    /// </summary>
    void ShowDialogOptions(ICollection<DialogOption> options);

    void HideDialogOptions();

    void ShowPrompt();

    void ShowQuestionPrompt();
}
