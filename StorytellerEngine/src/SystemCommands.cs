/*
 * Dispatches the system verbs by id from Execute to one private handler each. The handlers write
 * their answers through the engine's Say. They change GameState settings or ask the engine to
 * save, restore, restart or reset the achievements. OnInputReceived must see each typed line so
 * that "again" has a command to replay. lastCommand is the only state the class keeps between
 * calls.
 */
using StorytellerEngine.Parser;
using StorytellerEngine.Parser.Dictionary;

namespace StorytellerEngine;

/// <summary>
/// The commands about the game itself rather than its world: help, save, restore, restart, score,
/// settings, achievements, again and quit.
/// </summary>
public class SystemCommands
{
    private readonly Engine engine;
    /// <summary>
    /// Null until OnInputReceived stores a line; while it is null, OnAgain answers that there is
    /// nothing to do again.
    /// </summary>
    private string? lastCommand;

    public SystemCommands(Engine engine)
    {
        this.engine = engine;
    }

    private GameState GameState => engine.Context.GameState;

    /// <summary>
    /// Returns false, having done nothing, for any verb not listed. The comparisons use the Verbs
    /// fields, so the verbs must be registered before this is called.
    /// </summary>
    public bool Execute(int verb, CommandContext ctx)
    {
        if (verb == Verbs.Quit) engine.OnQuitCommand();
        else if (verb == Verbs.Help) OnHelp(ctx.HelpTopic);
        else if (verb == Verbs.Save) OnSave(ctx.Argument);
        else if (verb == Verbs.Load) OnRestore(ctx.Argument);
        else if (verb == Verbs.Restart) OnRestart();
        else if (verb == Verbs.About) OnAbout();
        else if (verb == Verbs.Score) ShowScore(true);
        else if (verb == Verbs.Achievements) OnAchievements(ctx);
        else if (verb == Verbs.Reset) OnReset(ctx.Argument);
        else if (verb == Verbs.Set) OnSet(ctx.Argument);
        else if (verb == Verbs.Superbrief) SetRoomDescriptionMode(RoomDescriptionMode.AlwaysShort);
        else if (verb == Verbs.Verbose) SetRoomDescriptionMode(RoomDescriptionMode.AlwaysLong);
        else if (verb == Verbs.Brief) SetRoomDescriptionMode(RoomDescriptionMode.FirstLong);
        else if (verb == Verbs.Again) OnAgain();
        else return false;

        return true;
    }

    public void ShowScore(bool inProgress)
    {
        // The doubled braces in the interpolated string come out as single ones, giving the
        // screen's {yellow}...{} markup. With inProgress false the sentence reads as a final
        // result, e.g. "You scored 10 out of 50 points in 120 turns."
        Say($"{(inProgress ? "Your score is" : "You scored")} {{yellow}}{GameState.CurrentScore}{{}} out of {{yellow}}{GameState.MaxScore}{{}} points in {GameState.CurrentTurn} turns.");
    }

    public void OnAchievements(CommandContext? ctx)
    {
        if (!engine.Context.Game.Info.HasAchievements)
        {
            Say("This game has no achievements.");
            return;
        }

        // Achievements is taken as non-null once the game reports HasAchievements. The achieved
        // count comes first, e.g. 2 out of 5.
        Say($"You have {{yellow}}{GameState.Achievements!.Count(a => a.IsAchieved)}{{}} out of {{yellow}}{GameState.Achievements.Count}{{}} achievements:");
        foreach (var achievement in GameState.Achievements)
        {
            // Concatenating with a string uses the achievement's ToString for the text of each
            // line.
            Say("- " + achievement);
        }
    }

    /// <summary>
    /// Remembers every command typed (but "again" itself), for "again".
    /// </summary>
    internal void OnInputReceived(string input)
    {
        // Only input in normal mode is considered, so an answer to a yes/no question or a dialog
        // choice is never stored. The line is parsed a second time only to read its verb. Input
        // the parser does not understand gives null, whose verb compares unequal to Again, so it
        // is still remembered.
        if (engine.Parser.ParseMode == EngineParseMode.Normal && engine.Context.Parser.Parse(engine.Context, input)?.Verb != Verbs.Again)
        {
            lastCommand = input;
        }
    }

    private void OnAgain()
    {
        if (lastCommand == null)
        {
            Say("There is nothing to do again.");
            return;
        }
        // The stored text goes back through the parser as if it had been typed again.
        engine.Parser.ParsePlayerInput(lastCommand);
    }

    private void OnHelp(string? topic)
    {
        if (topic == null)
        {
            // With no topic, the engine's entry under the key __main is shown.
            Say(engine.HelpTopics["__main"]);
        }
        else if (engine.HelpTopics.TryGetValue(topic, out var text) || engine.Context.Game.Info.HelpTopics.TryGetValue(topic, out text))
        {
            Say(text);
        }
        else
        {
            // The engine's topics are looked up before the game's, so an engine topic hides a game
            // topic of the same name. The list offered here leaves out __main and joins both sets.
            var topics = engine.HelpTopics.Keys.Where(k => k != "__main").Concat(engine.Context.Game.Info.HelpTopics.Keys);
            Say($"There is no help about {{yellow}}{topic}{{}}. The topics are: {{cyan}}{string.Join(", ", topics)}{{}}.");
        }
    }

    private void OnSave(string? name)
    {
        if (name == null)
        {
            Say("Please name the save, for example: {yellow}save mygame{}.");
        }
        else if (!Engine.IsValidSaveName(name))
        {
            // Engine.IsValidSaveName decides which names are accepted. A refused name is echoed
            // back in red and nothing is saved.
            Say($"{{red}}'{name}' cannot be the name of a save: use letters or numbers, and no path.{{}}");
        }
        else
        {
            engine.SaveGame(name);
        }
    }

    private void OnRestore(string? name)
    {
        if (name != null)
        {
            engine.RestoreSavedGame(name, invokedAsCommand: true);
            return;
        }

        // Without a name, the saves are listed instead: every *.sav file in storage, shown without
        // its extension (mygame.sav becomes mygame), leaving out the engine's automatic save.
        var saves = engine.Storage.GetFiles("*.sav")
            .Select(Path.GetFileNameWithoutExtension)
            .Where(n => n != Engine.AutoSaveGame)
            .ToArray();
        if (saves.Length == 0)
        {
            Say("There are no saved games yet.");
        }
        else
        {
            Say($"The saved games are: {{green}}{string.Join(", ", saves)}{{}}. Type {{yellow}}restore name{{}} to restore one.");
        }
    }

    private void OnRestart()
    {
        Say("Do you really want to start the game all over again (yes/no)?");
        // Nothing is reset here. The work is handed to WaitForYesNo as a callback, and inside it
        // ResetGame runs before StartNewGame.
        engine.Parser.WaitForYesNo(() =>
        {
            engine.ResetGame();
            engine.StartNewGame(false);
        });
    }

    private void OnAbout()
    {
        var info = engine.Context.Game.Info;
        Say("{white}" + info.Title + "{}");
        Say(info.Version);
        Say(info.Copyright);
        // Say with no argument writes an empty line between the header lines and the credits.
        Say();
        Say(info.Credits);
    }

    private void OnReset(string? what)
    {
        // Only the exact word achievements is accepted; anything else, null included, just shows
        // how to use the command.
        if (what != "achievements")
        {
            Say("You can reset the achievements: {yellow}reset achievements{}.");
            return;
        }

        // The engine's stored record is reset first, then the copies held in GameState are cleared
        // so the running game agrees. A null list is treated as empty.
        engine.ResetAchievements();
        foreach (var achievement in GameState.Achievements ?? new List<Achievement>())
        {
            achievement.IsAchieved = false;
            achievement.AchievedCounter = 0;
            achievement.AchievedParts.Clear();
        }
        Say("{green}The achievements are reset.{}");
    }

    private void OnSet(string? setting)
    {
        // The keywords must match exactly; null or any other text falls to the default and lists
        // the choices.
        switch (setting)
        {
            case "alwayslong": SetRoomDescriptionMode(RoomDescriptionMode.AlwaysLong); break;
            case "alwaysshort": SetRoomDescriptionMode(RoomDescriptionMode.AlwaysShort); break;
            case "firstlong": SetRoomDescriptionMode(RoomDescriptionMode.FirstLong); break;
            case "alwaysexits": SetExitDescriptionMode(ExitDescriptionMode.AlwaysShown); break;
            case "neverexits": SetExitDescriptionMode(ExitDescriptionMode.NeverShown); break;
            default:
                Say("You can set: {yellow}alwayslong{}, {yellow}alwaysshort{}, {yellow}firstlong{}, {yellow}alwaysexits{} or {yellow}neverexits{}.");
                break;
        }
    }

    private void SetRoomDescriptionMode(RoomDescriptionMode mode)
    {
        GameState.RoomDescriptionMode = mode;
        // FirstLong falls to the default arm, as would any other value.
        Say(mode switch
        {
            RoomDescriptionMode.AlwaysLong => "Rooms will always be described in full.",
            RoomDescriptionMode.AlwaysShort => "Rooms will always be described briefly.",
            _ => "Rooms will be described in full on the first visit only."
        });
    }

    private void SetExitDescriptionMode(ExitDescriptionMode mode)
    {
        GameState.ExitDescriptionMode = mode;
        Say(mode == ExitDescriptionMode.AlwaysShown ? "The exits will be listed with the room." : "The exits will not be listed with the room.");
    }

    private void Say(string str = "") => engine.Say(str);
}
