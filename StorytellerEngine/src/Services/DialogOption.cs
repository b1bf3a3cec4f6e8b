namespace StorytellerEngine.Services;

/// <summary>
/// One numbered line of a conversation the player can choose.
/// </summary>
public class DialogOption
{
    /// <summary>
    /// This is the number shown to the player for choosing the line.
    /// </summary>
    public int Number { get; }
    public string Text { get; }

    public DialogOption(int number, string text)
    {
        Number = number;
        Text = text;
    }
}
