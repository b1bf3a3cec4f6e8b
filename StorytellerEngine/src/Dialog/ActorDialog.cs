using System.Text.RegularExpressions;
using StorytellerEngine.GameEntities;

namespace StorytellerEngine.Dialog;

/// <summary>
/// A conversation script: a list of labelled sections of instructions, read from the .acd format,
/// one instruction a line:
/// <code>
/// # a comment
/// :label                                      starts a section
/// say TEXT                                    the actor says TEXT
/// option [once | if FLAG | ifnot FLAG] LABEL TEXT   the player may say TEXT, then the dialog goes to LABEL
/// if FLAG / ifnot FLAG                        the rest of the section runs only if FLAG is set / not set;
///                                             otherwise the dialog goes on with the next section
/// set FLAG / unset FLAG                       sets or clears a game flag
/// trigger EVENT                               raises EVENT on the actor
/// goto LABEL                                  continues with the section LABEL
/// exit                                        ends the conversation (the last instruction of its section)
/// </code>
/// A section ends in options, a goto or exit; the runner shows the options it collected at the end of a section.
/// </summary>
public class ActorDialog
{
    /// <summary>
    /// The groups are 1 once, 2 if or ifnot, 3 its flag, 4 the target label and 5 the text. For
    /// example "option ifnot seen intro Hello" gives IfFalse, flag seen, goto intro and text Hello.
    /// </summary>
    private static readonly Regex OptionRegex = new(@"^option\s+(?:(once)\s+|(if|ifnot)\s+(\S+)\s+)?(\S+)\s+(.+)$");

    private readonly List<(string Label, List<DialogInstruction> Instructions)> sections = new();
    /// <summary>
    /// section and instruction point at the instruction that runs next.
    /// </summary>
    private int section;
    private int instruction;
    private Actor actor;

    public Actor Actor
    {
        get => actor;
        // Every Once option's flag name gets the actor's id, so two actors sharing a script keep
        // separate flags. The current SelfName is the input here, so set this once per loaded
        // dialog and never to null while the script has once options.
        set
        {
            actor = value;
            foreach (var option in sections.SelectMany(s => s.Instructions).Where(i => i.Conditional == DialogInstructionConditional.Once))
            {
                option.SelfName = GameState.GenerateInternalName(actor.InternalId, "dialog", option.SelfName);
            }
        }
    }

    public DialogInstruction CurrentInstruction => sections[section].Instructions[instruction];

    public void Restart()
    {
        section = 0;
        instruction = 0;
    }

    /// <summary>
    /// Moves to the next instruction of the section; false at its end.
    /// </summary>
    public bool NextInstruction()
    {
        if (instruction + 1 >= sections[section].Instructions.Count) return false;
        instruction++;
        return true;
    }

    /// <summary>
    /// There is no bounds check, because Load rejects an if in the last section, so a failed if
    /// always has a next section.
    /// </summary>
    public void NextSection()
    {
        section++;
        instruction = 0;
    }

    public void Goto(string label)
    {
        // Load makes sure every goto and option label exists, so for those the index is never -1.
        section = sections.FindIndex(s => s.Label == label);
        instruction = 0;
    }

    /// <summary>
    /// Throws a FormatException naming the line for any of these: an empty section, a duplicate
    /// label, an unreadable instruction, an if in the last section, or a jump to a missing label.
    /// </summary>
    public static ActorDialog Load(Stream stream)
    {
        var dialog = new ActorDialog();
        // Labels may be used before they are defined, so jump targets are checked only after the
        // whole file is read.
        var targets = new List<(string Label, int Line)>();
        using var reader = new StreamReader(stream);
        int lineNumber = 0;
        string line;
        while ((line = reader.ReadLine()) != null)
        {
            lineNumber++;
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith('#')) continue;

            if (line.StartsWith(':'))
            {
                var label = line.Substring(1).Trim();
                // A new label first checks that the section before it got at least one
                // instruction.
                if (dialog.sections.Count > 0 && dialog.sections[^1].Instructions.Count == 0) throw Error(lineNumber, "the section before is empty");
                if (dialog.sections.Any(s => s.Label == label)) throw Error(lineNumber, "there is already a section :" + label);
                dialog.sections.Add((label, new List<DialogInstruction>()));
                continue;
            }
            if (dialog.sections.Count == 0) throw Error(lineNumber, "an instruction before the first :label");

            // Splits off the keyword and keeps the rest whole, e.g. "say Good evening." gives
            // "say" and "Good evening.".
            var parts = line.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
            var argument = parts.Length > 1 ? parts[1] : null;
            // exit must stand alone, and every other keyword needs an argument, so a bare "say" is
            // rejected.
            var instr = (parts[0], argument) switch
            {
                ("exit", null) => new DialogInstruction { Type = DialogInstructionType.ExitDialog },
                ("exit", _) => null,
                (_, null) => null,
                ("say", _) => new DialogInstruction { Type = DialogInstructionType.ActorSays, Lines = argument },
                ("if", _) => new DialogInstruction { Type = DialogInstructionType.If, Flag = argument },
                ("ifnot", _) => new DialogInstruction { Type = DialogInstructionType.IfNot, Flag = argument },
                ("set", _) => new DialogInstruction { Type = DialogInstructionType.Set, Flag = argument },
                ("unset", _) => new DialogInstruction { Type = DialogInstructionType.Unset, Flag = argument },
                ("trigger", _) => new DialogInstruction { Type = DialogInstructionType.Trigger, EventName = argument },
                ("goto", _) => new DialogInstruction { Type = DialogInstructionType.Goto, Goto = argument },
                ("option", _) => ParseOption(line),
                _ => null
            };
            if (instr == null) throw Error(lineNumber, "cannot read \"" + line + "\"");

            if (instr.Goto != null) targets.Add((instr.Goto, lineNumber));
            // A Once option's flag name comes from its label and line, e.g. "intro.12". The Actor
            // setter later adds the actor's id.
            if (instr.Conditional == DialogInstructionConditional.Once) instr.SelfName = dialog.sections[^1].Label + "." + lineNumber;
            dialog.sections[^1].Instructions.Add(instr);
        }

        if (dialog.sections.Count == 0 || dialog.sections[^1].Instructions.Count == 0) throw Error(lineNumber, "the last section is empty");
        // A failed if moves on to the next section, so the last section cannot contain one.
        if (dialog.sections[^1].Instructions.Any(i => i.Type is DialogInstructionType.If or DialogInstructionType.IfNot)) throw Error(lineNumber, "an if in the last section has no next section to go on with");
        foreach (var (label, targetLine) in targets.Where(t => !dialog.sections.Any(s => s.Label == t.Label)))
        {
            throw Error(targetLine, "there is no section :" + label);
        }
        return dialog;
    }

    private static DialogInstruction ParseOption(string line)
    {
        var match = OptionRegex.Match(line);
        if (!match.Success) return null;

        // once wins, otherwise if or ifnot decides, and an option with no keyword is Always.
        var conditional = match.Groups[1].Success ? DialogInstructionConditional.Once
            : match.Groups[2].Value == "if" ? DialogInstructionConditional.IfTrue
            : match.Groups[2].Value == "ifnot" ? DialogInstructionConditional.IfFalse
            : DialogInstructionConditional.Always;
        return new DialogInstruction
        {
            Type = DialogInstructionType.PlayerSay,
            Conditional = conditional,
            Flag = match.Groups[3].Success ? match.Groups[3].Value : null,
            Goto = match.Groups[4].Value,
            Lines = match.Groups[5].Value
        };
    }

    private static FormatException Error(int lineNumber, string message) => new($"Dialog line {lineNumber}: {message}.");
}
