namespace StorytellerEngine;

/// <summary>
/// What the text parser expects next.
/// </summary>
public enum EngineParseMode
{
    Normal,
    /// <summary>
    /// A reply is expected that picks one of several items matching the direct object.
    /// </summary>
    MultiTargetObject,
    MultiTargetIndirectObject,
    Dialog,
    YesNo,
    WaitForReturn
}
