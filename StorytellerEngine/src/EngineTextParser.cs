/*
 * Turns each line of player input into game actions according to a current parse mode.
 * ProcessInput first raises InputReceived, which SystemCommands subscribes to, then dispatches on
 * the mode. Normal input goes through the context's parser, object lookup and ExecuteCommand. The
 * other modes handle an answer to a "which do you mean" question, a numbered dialog choice, a
 * yes/no answer, or a bare Enter. WaitForYesNo, WaitForEnter, SetDialogMode and
 * HandleMultipleObjects set the mode, and the next ProcessInput call consumes it. After a
 * completed player action, AfterPlayerAction advances the turn, updates the engine and may
 * auto-save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StorytellerEngine.GameEntities;

namespace StorytellerEngine;
public class EngineTextParser
{
    readonly Engine engine;
    /// <summary>
    /// May be null: ProcessInput guards every use of it.
    /// </summary>
    readonly Services.IDebugService debug;
    /// <summary>
    /// Decides how the next ProcessInput call reads its input.
    /// </summary>
    private EngineParseMode _parseMode = EngineParseMode.Normal;
    /// <summary>
    /// Narrows several matching direct objects by verb before the player is asked to choose.
    /// </summary>
    private Filters.VerbFilters verbFilters;

    /// <summary>
    /// Set by WaitForYesNo and run by ParseYesNo only when the answer counts as yes.
    /// </summary>
    internal System.Action? YesAction;
    /// <summary>
    /// Set by WaitForEnter and run on the next input in WaitForReturn mode, after the mode has been
    /// reset to Normal.
    /// </summary>
    internal System.Action? ReturnAction;

    public SystemCommands SystemCommands { get; }

    /// <summary>
    /// Holds the ambiguous command while the player picks an object, so ParseMultiTargetCorrection
    /// can finish it; SetNormalParseMode clears it.
    /// </summary>
    public Parser.ParsedCommand? PreviousParsedCommand { get; private set; }

    /// <summary>
    /// Read through the engine on each access rather than cached.
    /// </summary>
    private GameContext Context => engine.Context;

    internal EngineParseMode ParseMode { get => _parseMode; set => _parseMode = value; }

    public EngineTextParser(Engine engine, Services.IDebugService debug)
    {
        this.engine = engine;
        this.debug = debug;
        this.verbFilters = new Filters.VerbFilters();
        SystemCommands = new SystemCommands(this.engine);
        // SystemCommands sees every input that passes the blank check, before the mode dispatch.
        InputReceived += SystemCommands.OnInputReceived;
    }

    public void ProcessInput(string input)
    {
        try
        {
            // Blank input is ignored, except while waiting for Enter, where an empty line is the
            // expected answer.
            if (string.IsNullOrWhiteSpace(input) && ParseMode != EngineParseMode.WaitForReturn)
            {
                return;
            }

            debug?.OnParseCommand(input);

            if (InputReceived != null)
            {
                InputReceived.Invoke(input);
            }

            switch (ParseMode)
            {
                case EngineParseMode.Normal:
                    // The result is discarded here; only ParseMultiTargetCorrection acts on it.
                    _ = ParsePlayerInput(input);
                    break;

                case EngineParseMode.MultiTargetObject:
                case EngineParseMode.MultiTargetIndirectObject:
                    ParseMultiTargetCorrection(input);
                    break;

                case EngineParseMode.Dialog:
                    ParseDialogInput(input);
                    break;

                case EngineParseMode.YesNo:
                    ParseYesNo(input);
                    break;

                case EngineParseMode.WaitForReturn:
                    // Resetting before the callback lets the callback set a new mode, for example
                    // WaitForEnter again, without it being overwritten.
                    ParseMode = EngineParseMode.Normal;
                    ReturnAction.Invoke();
                    break;
            }
        }
        catch (Exception ex)
        {
            // The error message is shown only when a debug service exists; the exception is
            // rethrown either way.
            if (debug != null)
            {
                debug.OnException(ex);
                engine.Say("{red}An unhandled error occured. Could you please send error logs to support@storyteller.example - thank you!{}");
                
            }
            throw;
        }
        finally
        {
            // ensure we have a prompt ready for the next command after executing a command
            // but not when waiting for a string in dialog
            if (engine.IsEngineRunning && ParseMode != EngineParseMode.Dialog)
            {
                // The prompt matches the mode left after handling: a question prompt for yes/no,
                // none while waiting for Enter, the normal prompt otherwise.
                if (ParseMode == EngineParseMode.YesNo)
                {
                    engine.Screen.ShowQuestionPrompt();
                }
                else if (ParseMode != EngineParseMode.WaitForReturn)
                {
                    engine.Screen.ShowPrompt();
                }
            }
        }
    }

    /// <summary>
    /// Reads an answer to "Which do you mean". The input is first tried as a bare object phrase; if
    /// that fails it is run as a fresh command. Normal mode is restored only if that command
    /// succeeds and the mode is still multi-target, so a failed command leaves the question open
    /// for the next input. A command that raises a new question keeps the mode that question set.
    /// </summary>
    private void ParseMultiTargetCorrection(string input)
    {
        var target = Context.Parser.ParseObject(Context, input);
        if (target == null)
        {
            // try explode into actual game text
            if (ParsePlayerInput(input) && ParseMode is EngineParseMode.MultiTargetObject or EngineParseMode.MultiTargetIndirectObject)
            {
                this.SetNormalParseMode();
            }
        }
        else
        {
            // The mode records which phrase was ambiguous, so the answer goes to the direct or the
            // indirect object.
            if (this.ParseMode == EngineParseMode.MultiTargetObject)
            {
                this.PreviousParsedCommand!.DirectObject!.Merge(target);
            }
            else
            {
                this.PreviousParsedCommand!.IndirectObject!.Merge(target);
            }

            // The command is captured first because SetNormalParseMode clears
            // PreviousParsedCommand, and normal mode must be set before re-running it so that a
            // new ambiguity can switch the mode again.
            var command = this.PreviousParsedCommand;
            this.SetNormalParseMode();
            this.ProcessParsedCommand(command);
        }
    }

    /// <summary>
    /// Returns false when the input is not understood or the command stops before execution;
    /// returns true once ExecuteCommand ran, even if every handler refused.
    /// </summary>
    internal bool ParsePlayerInput(string input)
    {
        Parser.ParsedCommand? parsedCommand = Context.Parser.Parse(Context, input);
        if (parsedCommand == null || parsedCommand.Verb == Parser.ParserDictionary.InvalidWord)
        {
            Say("I didn't really get that.");
            return false;
        }

        return this.ProcessParsedCommand(parsedCommand);
    }

    /// <summary>
    /// Builds a CommandContext, resolves the direct and then the indirect noun to exactly one Item
    /// each, and executes. A determiner takes precedence over the verb parameter.
    /// </summary>
    private bool ProcessParsedCommand(Parser.ParsedCommand parsedCommand)
    {
        Parser.CommandContext commandContext = new Parser.CommandContext()
        {
            Verb = parsedCommand.Verb,
            VerbParameter = parsedCommand.Determiner ?? parsedCommand.VerbParameter,
            Postposition = parsedCommand.Postposition,
            HelpTopic = parsedCommand.HelpTopic,
            Argument = parsedCommand.Arg,
        };

        // A preposition without a direct noun is rejected before any lookup.
        if (parsedCommand.Preposition != null && (parsedCommand.DirectObject == null || parsedCommand.DirectObject.Noun == null))
        {
            Say("I don't really get what you want to do.");
            return false;
        }

        if (parsedCommand.Preposition != null && (parsedCommand.DirectObject != null && parsedCommand.DirectObject.Noun != null))
        {
            commandContext.Preposition = parsedCommand.Preposition.Value;
        }

        if (parsedCommand.DirectObject?.Noun != null)
        {
            // For example, if "key" matches three items, the verb filter may cut them down. With
            // none left the turn passes with no message from here. With one left it is used; with
            // two or more left the player is asked.
            var targets = FindObjects(parsedCommand.DirectObject.Noun.Value, parsedCommand.DirectObject.Adjectives).ToArray();
            if (targets.Length > 1)
            {
                targets = verbFilters.Filter(commandContext.Verb, targets);
                if (targets.Length == 0)
                {
                    AfterPlayerAction();
                    return false;
                }
            }

            // A failed lookup still spends a turn.
            if (targets.Length == 0)
            {
                Say("I don't see that here.");
                AfterPlayerAction();
                return false;
            }
            else if (targets.Length > 1)
            {
                // Asking the player spends no turn; the stored command is resumed later by
                // ParseMultiTargetCorrection.
                HandleMultipleObjects(targets, parsedCommand, false);

                return false;
            }

            commandContext.Object = targets[0];
        }

        if (parsedCommand.IndirectPreposition != null)
        {
            // The indirect preposition is kept even when no indirect noun follows.
            commandContext.IndirectPreposition = parsedCommand.IndirectPreposition;
            if (parsedCommand.IndirectObject?.Noun != null)
            {
                // find indirect object
                var targets = FindObjects(parsedCommand.IndirectObject.Noun.Value, parsedCommand.IndirectObject.Adjectives).ToArray();
                if ( targets.Length == 0 )
                {
                    Say("I don't see that here.");
                    AfterPlayerAction();
                    return false;
                }
                else if (targets.Length > 1)
                {
                    HandleMultipleObjects(targets, parsedCommand, true);
                    return false;
                }

                commandContext.IndirectObject = targets[0];
            }
        }

        ExecuteCommand(parsedCommand, commandContext, out var playerActionExecuted, out _);

        // The turn advances only when an entity or the player handled the command. System commands
        // and refusals do not advance it.
        if (playerActionExecuted)
        {
            AfterPlayerAction();
        }
        return true;
        
    }

    /// <summary>
    /// Advances the turn counter, updates the engine and auto-saves if enabled; does nothing at all
    /// in dialog mode.
    /// </summary>
    internal void AfterPlayerAction()
    {
        if (ParseMode != EngineParseMode.Dialog)
        {
            Context.GameState.CurrentTurn++;
            engine.Update();

            // No auto-save when in a dialog
            if (engine.Settings.AutoSave && engine.IsGameRunning)
            {
                engine.MakeAutoSave();
            }
        }
    }

    /// <summary>
    /// With a resolved object, only that object is offered the command. Otherwise the player is
    /// tried first, then system commands by verb. playerActionExecuted is set only when the object
    /// or the player handled it; success is false when nothing did.
    /// </summary>
    private void ExecuteCommand(Parser.ParsedCommand parsedCommand, Parser.CommandContext commandctx, out bool playerActionExecuted, out bool success)
    {
        playerActionExecuted = false;

        if (commandctx.Object != null)
        {
            // command on regular entity
            if (!commandctx.Object.HandleCommand(commandctx))
            {
                Say("You cannot do that.");
                success = false;
                return;
            }
            playerActionExecuted = true;
        }
        else
        {
            // command on self or game system
            if (!Context.GameState.Player.HandleCommand(commandctx))
            {
                if (!SystemCommands.Execute(parsedCommand.Verb, commandctx))
                {
                    Say("Something is not quite right.");
                    success = false;
                    return;
                }
            }
            else
            {
                playerActionExecuted = true;
            }
        }
        success = true;
    }

    private void HandleMultipleObjects(Item[] foundObjects, Parser.ParsedCommand parsedCommand, bool isIndirectObject)
    {
        // Example: for items a, b and c, leadingItems is "a, the b" and the question reads "Which
        // do you mean, the a, the b or the c?". Callers pass at least two items.
        var leadingItems = string.Join(", the ", foundObjects.Take(foundObjects.Length - 1).Select(t => t.ShortDescription));
        this.Say($"Which do you mean, the {leadingItems} or the {foundObjects[foundObjects.Length - 1].ShortDescription}?");

        PreviousParsedCommand = parsedCommand;
        ParseMode = isIndirectObject ? EngineParseMode.MultiTargetIndirectObject : EngineParseMode.MultiTargetObject;
    }

    /// <summary>
    /// Searches the player's contents, the location's contents, shared common items and the
    /// location itself. Union drops duplicates, so an item found by two searches counts once, and
    /// results from the player's contents come first.
    /// </summary>
    private IEnumerable<Item> FindObjects(int noun, IEnumerable<int> adjectives)
    {
        List<Item> locationTargets = new List<Item>();

        var player = Context.GameState.Player;

        // 1. find in self/sub objects
        var selfResult = FindContainedObjects(player, noun, adjectives);

        // 2. find non-contained entities in location
        FindLocationTargets(noun, adjectives, locationTargets, player);

        // 3. find in sub objects of location and common targets
        var locationResult = FindContainedObjects(player.Location, noun, adjectives);

        var commonResults = FindCommonTargets(player.Location, noun, adjectives);

        // 4. Combine results
        return selfResult.Union(locationResult).Union(commonResults).Union(locationTargets);
    }

    private void FindLocationTargets(int noun, IEnumerable<int> adjectives, List<Item> locationTargets, PlayerActor player)
    {
        var location = player.Location;
        if (location != null && location.Matches(noun, adjectives))
        {
            locationTargets.Add(location);
        }
    }

    /// <summary>
    /// A location flagged Outside uses only the outside list, even if it is also flagged Inside. A
    /// location with neither flag, or a missing or empty list, yields nothing.
    /// </summary>
    private IEnumerable<Item> FindCommonTargets(Container location, int noun, IEnumerable<int> adjectives)
    {
        List<Item>? items = null;

        if (location.HasFlag(ItemFlags.Outside))
        {
            items = Context.GameState.CommonItems.GetValueOrDefault(ItemFlags.Outside);
        }
        else if (location.HasFlag(ItemFlags.Inside))
        {
            items = Context.GameState.CommonItems.GetValueOrDefault(ItemFlags.Inside);
        }

        if (items != null)
        {
            if (items.Count == 0)
            {
                yield break;
            }

            foreach (var item in items)
            {
                if (item.Matches(noun, adjectives))
                {
                    yield return item;
                }
            }
        }
    }

    /// <summary>
    /// Depth-first and recursive. Visibility is checked by the immediate container for each item.
    /// Descent into a sub-container does not depend on whether that container itself matched.
    /// </summary>
    private IEnumerable<Item> FindContainedObjects(Container container, int noun, IEnumerable<int> adjectives)
    {
        if (container.Contents == null) yield break;

        foreach(var item in container.Contents)
        {
            if (item.Matches(noun, adjectives) && container.CanSeeContent(item))
            {
                yield return item;
            }
            if (item is Container subContainer)
            {
                var subContainerResult = FindContainedObjects(subContainer, noun, adjectives);
                foreach(var subitem in subContainerResult)
                {
                    yield return subitem;
                }
            }
        }
    }

    /// <summary>
    /// A non-number, or a selection the dialog rejects, gets a reminder and leaves dialog mode in
    /// place, so the next input is tried again.
    /// </summary>
    private void ParseDialogInput(string input)
    {
        if (int.TryParse(input, out int selection))
        {
            if (engine.CurrentDialog.ProcessSelection(selection))
            {
                engine.RunDialog();
            
                return;
            }

        }
        Say("Please select a number from the selection presented.");
        
    }


    private void ParseYesNo(string input)
    {
        // The answer is trimmed and lowercased, so " Yes " counts. Any other input counts as no.
        if (new string[] { "yes", "ye", "yeah", "y" }.Contains(input.Trim().ToLower()))
        {
            YesAction.Invoke();
        }
        else
        {
            engine.Say("As you wish.");
        }

        // Either answer returns to normal mode after the callback has run.
        ParseMode = EngineParseMode.Normal;
    }

    /// <summary>
    /// Unlike SetNormalMode, this also drops the pending ambiguous command.
    /// </summary>
    private void SetNormalParseMode()
    {
        this.ParseMode = EngineParseMode.Normal;
        this.PreviousParsedCommand = null;
    }

    public void WaitForYesNo(Action onYes)
    {
        ParseMode = EngineParseMode.YesNo;
        this.YesAction = onYes;
    }

    public void WaitForEnter(Action onEnter)
    {
        ParseMode = EngineParseMode.WaitForReturn;
        this.ReturnAction = onEnter;
    }

    public void SetDialogMode()
    {
        this.ParseMode = EngineParseMode.Dialog;
    }

    public void SetNormalMode()
    {
        this.ParseMode = EngineParseMode.Normal;
    }

    private void Say(string str = "")
    {
        engine.Say(str);
    }

    /// <summary>
    /// Raised with the raw input before mode handling, for all input except blank lines outside
    /// WaitForReturn.
    /// </summary>
    public event Action<string>? InputReceived;
}
