namespace StorytellerEngine.Dialog;

/// <summary>
/// Goto moves to its section at once. If and IfNot move to the next section when their check fails.
/// ExitDialog ends the conversation.
/// </summary>
public enum DialogInstructionType
{
    If,
    IfNot,
    Set,
    Unset,
    Trigger,
    PlayerSay,
    ActorSays,
    Goto,
    ExitDialog
}

/// <summary>
/// When an option (a PlayerSay) is offered.
/// </summary>
public enum DialogInstructionConditional
{
    Always,
    /// <summary>Only while the flag is set.</summary>
    IfTrue,
    /// <summary>Only while the flag is not set.</summary>
    IfFalse,
    /// <summary>Until it has been chosen once.</summary>
    Once
}

/// <summary>
/// One line of a conversation script.
/// </summary>
public class DialogInstruction
{
    public DialogInstructionType Type { get; set; }

    /// <summary>
    /// The game flag of If, IfNot, Set, Unset and of a conditional option.
    /// </summary>
    public string Flag { get; set; }

    /// <summary>
    /// The name handed to the actor's TriggerEvent by a trigger instruction.
    /// </summary>
    public string EventName { get; set; }

    public DialogInstructionConditional Conditional { get; set; }

    /// <summary>
    /// The game flag that remembers that this Once option was chosen.
    /// </summary>
    public string SelfName { get; set; }

    /// <summary>
    /// The text the actor says, or the text of the option.
    /// </summary>
    public string Lines { get; set; }

    /// <summary>
    /// The section a Goto or a chosen option continues with.
    /// </summary>
    public string Goto { get; set; }
}
