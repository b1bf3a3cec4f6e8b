/*
 * Models one object in the game world: its descriptions, flag and state bits, where it sits in a
 * container, and the default reply to every verb a player can aim at it. CreateFromDescription
 * builds an item from parsed properties. Save and Restore move it to and from GameObjectData, and
 * ValidateState checks it against saved data. A command reaches HandleCommand, which first tries
 * handlers registered at run time under a string key and then falls through to a long chain of
 * verb and preposition tests, each ending in one overridable On* method. Most On* defaults print a
 * refusal and return true, while drop, give, take and the put family move the item between
 * containers. Output, game flags, score and timers all go through the GameContext.Instance
 * singleton.
 */
using System.Diagnostics;

using StorytellerEngine.Utils;
using StorytellerEngine.Parser;
using StorytellerEngine.GameLibrary;
using StorytellerEngine.GameEntities.Abilities;

namespace StorytellerEngine.GameEntities;

using Dict = Parser.Dictionary;

/// <summary>
/// Represents a single item in the game world.
/// </summary>
[DebuggerDisplay("{InternalId}: {ShortDescription}")]
public class Item
{
    /// <summary>
    /// Letters checked against the first character of the short description to choose between "a"
    /// and "an" in ADesc, in both cases.
    /// </summary>
    const string vowels = "aeiouAEIOU";


    /// <summary>
    /// Set only by the constructor. It is written into save data as a container id and used as the
    /// prefix of per-item game flag names and Once keys, so two items sharing one id would share
    /// those flags and keys.
    /// </summary>
    public string InternalId { get; }
    public string ShortDescription { get; set; }
    /// <summary>
    /// Every grammar helper below reads this one switch: ADesc, IsOrAre, ItOrThem, SeemOrSeems and
    /// DoOrDoes.
    /// </summary>
    public bool IsShortDescriptionPlural { get; set; }
    public string LongDescription { get; set; }
    /// <summary>
    /// Passed to GameState.AddScore through Once when the item is taken; zero or a negative value
    /// skips the call entirely.
    /// </summary>
    public int ScoreForPickingUp { get; set; }
    public string AchievementForPickingUp { get; set; }
    /// <summary>
    /// Vocabulary that Matches tests parser noun and adjective codes against; a null or empty array
    /// makes the item impossible to match.
    /// </summary>
    public ItemWords[] Words { get; set; }
    /// <summary>
    /// Bit set read through HasFlag, which is true when any of the requested bits is present.
    /// </summary>
    public ItemFlags Flags { get; set; }
    /// <summary>
    /// Runtime bits. They include the placement bits IsIn, IsOn, IsBehind and IsUnder that
    /// HandleObjectIntoContainer tests, and Examined, which AfterLookedAt sets; this is the value
    /// Save writes and RestoreItem reads back.
    /// </summary>
    public ItemState State { get; set; }

    /// <summary>
    /// If this item can be entered, there may be a default direction of entry that should be used 
    /// when input does not specify a direction.
    /// </summary>
    public RoomDirections EntryDirection { get; set; }

    /// <summary>
    /// The container in which this item resides.
    /// </summary>
    public Container Container { get; set; }


    /// <summary>
    /// Per-instance handlers keyed "verb" or "verb-preposition", called with no arguments; see
    /// RegisterVerbHandler for the key format.
    /// </summary>
    private Dictionary<string, Func<bool>> simpleVerbHandlers = new Dictionary<string, Func<bool>>();
    /// <summary>
    /// Handlers keyed "verb--indirectPreposition-itemId" that receive the command's indirect
    /// object.
    /// </summary>
    private Dictionary<string, Func<Item, bool>> complexVerbHandlers = new Dictionary<string, Func<Item, bool>>();



    /// <summary>
    /// Only InternalId is set here. Descriptions, flags and words stay null or zero until
    /// CreateFromDescription or the property setters fill them.
    /// </summary>
    public Item(string internalId)
    {
        InternalId = internalId;
    }

    /// <summary>
    /// Tests overlap, not containment: with Flags holding only TooHeavy, HasFlag(TooHeavy | Fixed)
    /// is true. Passing the zero value always yields false, because the masked result is 0.
    /// </summary>
    public bool HasFlag(ItemFlags flag)
    {
        return (Flags & flag) > 0;
    }
    /// <summary>
    /// Same overlap rule as HasFlag, applied to State.
    /// </summary>
    public bool HasState(ItemState state)
    {
        return (State & state) > 0;
    }

    /// <summary>
    /// ORs in the given bits and leaves other bits as they are, so setting a bit that is already
    /// set changes nothing.
    /// </summary>
    public void SetState(ItemState newState)
    {
        State |= newState;
    }
    /// <summary>
    /// Clears only the given bits and keeps all others.
    /// </summary>
    public void UnsetState(ItemState oldState)
    {
        State &= ~oldState;
    }

    /// <summary>
    /// Builds a fresh GameObjectData on each call and lets the virtual SaveItem fill it, so
    /// subclasses add their own keys without replacing this entry point.
    /// </summary>
    public GameObjectData Save()
    {
        var gameData = new GameObjectData();
        SaveItem(gameData);
        return gameData;
    }

    /// <summary>
    /// Writes the state bits and, when the item is placed, the container's InternalId under the
    /// "Container" key. ValidateState reads a missing key as "not placed", so overrides should call
    /// this base to keep both entries.
    /// </summary>
    protected virtual void SaveItem(GameObjectData saveData)
    {
        saveData.ItemState = State;
        if (Container != null)
        {
            saveData.ObjectState["Container"] = Container.InternalId;
        }
    }

    /// <summary>
    /// Public entry that only forwards to the overridable RestoreItem.
    /// </summary>
    public void Restore(GameState game, GameObjectData data)
    {
        RestoreItem(game, data);
    }

    /// <summary>
    /// Restores only the state bits; a null ItemState becomes None. The container is not rebuilt
    /// here, and ValidateState compares it against the saved id instead.
    /// </summary>
    protected virtual void RestoreItem(GameState game, GameObjectData data)
    {
        this.State = data.ItemState ?? ItemState.None;
    }

    /// <summary>
    /// Returns false as soon as the live container disagrees with the saved one, before the
    /// subclass hook runs. Doors skip the container comparison altogether.
    /// </summary>
    public bool ValidateState(GameState game, GameObjectData data)
    {
        if (this is not Door)
        {
            // The saved data names a container, so the current container's id must be equal. A
            // value that is not a string reads as null and matches only when the item has no
            // container.
            if (data.ObjectState.ContainsKey("Container"))
            {
                var containerId = data.ObjectState["Container"] as string;

                if (Container?.InternalId != containerId)
                {
                    return false;
                }
            }
            else if (this.Container != null)
            {
                // Saved as unplaced but currently inside something: the item is detached so the
                // live world agrees, which means this validation has a side effect even when it
                // then returns true.
                this.Container.RemoveContent(this);
            }
        }

        // Subclass hook for extra checks; the base accepts everything.
        return ValidateItemState(game, data);
    }

    protected virtual bool ValidateItemState(GameState game, GameObjectData data)
    {
        return true;
    }

    /// <summary>
    /// Copies parsed description properties into the item. sdesc and ldesc are read through the
    /// indexer with no fallback, while every other property has a default.
    /// </summary>
    internal protected virtual void CreateFromDescription(GameEntityDescription desc)
    {
        this.ShortDescription = desc.Properties["sdesc"];
        this.IsShortDescriptionPlural = desc.GetBoolProperty("plural", false);
        this.LongDescription = desc.Properties["ldesc"];
        // A missing score becomes "0", and a non-numeric value makes int.Parse throw
        // FormatException.
        this.ScoreForPickingUp = int.Parse(desc.GetProperty("score", "0"));
        this.AchievementForPickingUp = desc.GetProperty("achievement", null);

        // TryParse leaves EntryDirection untouched when the text is not a RoomDirections name; a
        // missing property parses as None.
        if (Enum.TryParse<RoomDirections>(desc.GetProperty("entryDirection", "None"), out var direction))
        {
            this.EntryDirection = direction;
        }

        // Space-separated flag names applied left to right on top of the current Flags, where a
        // "!" prefix clears a bit. For example, "Fixed !TooHeavy" sets Fixed and then clears
        // TooHeavy. Each token goes to the case-sensitive Enum.Parse, which throws for unknown
        // names and for the empty token that two adjacent spaces produce.
        string flagsDef = desc.GetProperty("flags", null);
        if (!string.IsNullOrWhiteSpace(flagsDef))
        {
            foreach (var flagName in flagsDef.Split(' '))
            {
                if (flagName.StartsWith("!"))
                {
                    var flag = (ItemFlags)Enum.Parse(typeof(ItemFlags), flagName.Substring(1));
                    this.Flags &= ~flag;
                }
                else
                {
                    var flag = (ItemFlags)Enum.Parse(typeof(ItemFlags), flagName);
                    this.Flags |= flag;
                }
            }
        }

        // Same grammar as the flags, routed through SetState and UnsetState, for example "Closed
        // Locked" or "!Closed".
        string stateDef = desc.GetProperty("state", null);
        if (!string.IsNullOrWhiteSpace(stateDef))
        {
            foreach (var stateName in stateDef.Split(' '))
            {
                if (stateName.StartsWith("!"))
                {
                    var state = (ItemState)Enum.Parse(typeof(ItemState), stateName.Substring(1));
                    this.UnsetState(state);
                }
                else
                {
                    var state = (ItemState)Enum.Parse(typeof(ItemState), stateName);
                    this.SetState(state);
                }
            }
        }
    }

    /// <summary>
    /// Virtual so a subclass can build the name from live state. ADesc, TheDesc and every message
    /// read through this method rather than the field.
    /// </summary>
    public virtual string GetShortDescription()
    {
        return this.ShortDescription;
    }

    /// <summary>
    /// Virtual source for Describe; overrides can vary the text with state.
    /// </summary>
    public virtual string GetLongDescription()
    {
        return this.LongDescription;
    }

    /// <summary>
    /// Prints GetLongDescription whatever byVerb is; OnLookAt calls it with true.
    /// </summary>
    public virtual void Describe(bool byVerb = false)
    {
        Say(GetLongDescription());
    }


    /// <summary>
    /// The article depends on the first character only: "apple" gives "an apple" and "key" gives "a
    /// key". A plural "coins" comes back bare, with no article. An empty short description makes
    /// sdesc[0] throw.
    /// </summary>
    public virtual string ADesc
    {
        get
        {
            var sdesc = GetShortDescription();
            if (this.IsShortDescriptionPlural) { return sdesc; }
            return (vowels.IndexOf(sdesc[0]) > -1) ? "an " + sdesc : "a " + sdesc;
        }
    }

    /// <summary>
    /// Uses "the" whatever the plurality. Sentence-initial uses call Capitalize, giving for example
    /// "The coins".
    /// </summary>
    public virtual string TheDesc
    {
        get
        {
            return "the " + GetShortDescription();
        }
    }

    /// <summary>
    /// Verb agreement: a plural item gives "are", and the next helpers give "them", "seem" and
    /// "do"; a singular item gives "is", "it", "seems" and "does".
    /// </summary>
    public virtual string IsOrAre
    {
        get
        {
            return IsShortDescriptionPlural ? "are" : "is";
        }
    }

    public virtual string ItOrThem
    {
        get
        {
            return IsShortDescriptionPlural ? "them" : "it";
        }
    }
    public virtual string SeemOrSeems
    {
        get
        {
            return IsShortDescriptionPlural ? "seem" : "seems";
        }
    }

    public virtual string DoOrDoes
    {
        get
        {
            return IsShortDescriptionPlural ? "do" : "does";
        }
    }

    /// <summary>
    /// True when any entry of Words accepts the noun code and adjective codes; the rule for a
    /// single entry lives in ItemWords.Matches.
    /// </summary>
    internal bool Matches(int noun, IEnumerable<int> adjectives)
    {
        if (Words == null || Words.Length == 0) { return false; }

        return Words.Any(w => w.Matches(noun, adjectives));
    }

    /// <summary>
    /// Passes this item as owner, together with the name and turn count, to GameState.
    /// </summary>
    protected void SetTrigger(string name, int afterTurnCount)
    {
        GameState.SetTrigger(this, name, afterTurnCount);
    }

    /// <summary>
    /// Same owner-and-name pairing as SetTrigger, with a repeat interval instead of a delay.
    /// </summary>
    protected void SetDaemon(string name, int everyTurnCount)
    {
        GameState.SetDaemon(this, name, everyTurnCount);
    }
    /// <summary>
    /// Passes the same owner-and-name pair that SetDaemon used.
    /// </summary>
    protected void KillDaemon(string name)
    {
        GameState.KillDaemon(this, name);
    }


    /// <summary>
    /// Internal entry that forwards to the protected virtual OnEvent, so code in this assembly can
    /// deliver a named event without OnEvent being public.
    /// </summary>
    internal void TriggerEvent(string name)
    {
        OnEvent(name);
    }


    /// <summary>
    /// The base ignores every name; subclasses override it and switch on the names they scheduled.
    /// </summary>
    protected virtual void OnEvent(string name) { }

    #region Helpers
    /// <summary>
    /// Static, so it works without an instance. The direct GameContext.Instance.Engine.Say calls
    /// further down reach the same engine.
    /// </summary>
    protected static void Say(string s)
    {
        GameContext.Instance.Engine.Say(s);
    }

    /// <summary>
    /// The guard is a per-item game flag whose qualifier embeds the whole message. A lamp saying
    /// "It flickers." checks "sayonce_It flickers.", so each distinct text prints at most once per
    /// item and the same text from two items prints once for each. The flag is set before speaking.
    /// </summary>
    protected void SayOnce(string s)
    {
        var qualifier = $"sayonce_{s}";
        if (!HasItemFlag(qualifier))
        {
            SetItemFlag(qualifier);
            Say(s);
        }
    }

    /// <summary>
    /// Flags are checked in a fixed priority and the first match wins, so an item with both
    /// TooHeavy and OutOfReach gets only the heavy message. A holding Actor is tried after all
    /// flags. The fallback appends defaultFixed, as in "The anvil seems to be fixed in place and
    /// you cannot take it."; callers pass tails in that same lowercase form ending with a full
    /// stop.
    /// </summary>
    protected virtual void SayFixedItem(string? defaultFixed = null)
    {
        // The default tail follows plurality through ItOrThem, giving "you cannot take them." for
        // a plural item.
        if (defaultFixed == null) { defaultFixed = $"you cannot take {this.ItOrThem}."; }

        if (HasFlag(ItemFlags.TooHeavy))
        {
            Say($"{TheDesc.Capitalize()} {IsOrAre} way too heavy to be hauled around.");
        }
        else if (HasFlag(ItemFlags.TooLarge))
        {
            Say($"{TheDesc.Capitalize()} {IsOrAre} too large to carry around comfortably.");
        }
        else if (HasFlag(ItemFlags.OutOfReach))
        {
            Say($"{TheDesc.Capitalize()} {IsOrAre} way too far away, no way you can touch {this.ItOrThem}.");
        }
        else if (HasFlag(ItemFlags.WouldMakeMess))
        {
            Say($"You don't really want to create a mess by moving {TheDesc} around.");
        }
        else if (HasFlag(ItemFlags.HeldByMagic))
        {
            Say($"It looks and feels as if {TheDesc} is held in place by magic, it cannot be moved.");
        }
        else if (HasFlag(ItemFlags.Useless))
        {
            Say($"{TheDesc.Capitalize()} {SeemOrSeems} pretty useless, no point in carrying {ItOrThem} around.");
        }
        else if (this.Container is Actor actor)
        {
            Say($"{actor.TheDesc.Capitalize()} does not wish to part with {TheDesc}.");
        }
        else
        {
            Say($"{TheDesc.Capitalize()} {SeemOrSeems} to be fixed in place and {defaultFixed}");
        }
    }

    /// <summary>
    /// Joins InternalId and the qualifier through GameState.GenerateInternalName, so two items
    /// using the same qualifier set different game-wide flags.
    /// </summary>
    private string GetItemSpecificFlagName(string qualifier)
    {
        return GameState.GenerateInternalName(InternalId, qualifier);
    }
    /// <summary>
    /// These three helpers keep item-scoped booleans in the game-wide flag set instead of in fields
    /// of the item.
    /// </summary>
    protected bool HasItemFlag(string qualifier)
    {
        return this.GameState.HasGameFlag(GetItemSpecificFlagName(qualifier));
    }
    protected void SetItemFlag(string qualifier)
    {
        this.GameState.SetGameFlag(GetItemSpecificFlagName(qualifier));
    }
    protected void UnsetItemFlag(string qualifier)
    {
        this.GameState.UnsetGameFlag(GetItemSpecificFlagName(qualifier));
    }

    /// <summary>
    /// Prefixes the name with InternalId and an underscore, so a lamp's "PickupScore" becomes
    /// "lamp_PickupScore" and keys from different items do not clash.
    /// </summary>
    protected void Once(string name, Action action)
    {
        GameState.Once(this.InternalId + "_" + name, action);
    }

    /// <summary>
    /// Looked up from the singleton on every access and never cached, so an item always uses
    /// whatever GameState the context currently holds.
    /// </summary>
    protected GameState GameState { get { return GameContext.Instance.GameState; } }

    /// <summary>
    /// Hook run by OnTake after the move. Score is added only when positive and the achievement
    /// only when it is non-blank, and both go through Once with per-item keys, so the repeat guard
    /// lives in GameState and not in this item.
    /// </summary>
    protected virtual void ItemPickedUp()
    {
        Say($"You take {TheDesc}.");
        if (ScoreForPickingUp > 0)
        {
            Once("PickupScore", () => GameState.AddScore(ScoreForPickingUp));
        }
        if (!string.IsNullOrWhiteSpace(AchievementForPickingUp))
        {
            Once("PickupAchievement", () => GameState.Achieve(AchievementForPickingUp));
        }
    }
    /// <summary>
    /// Hook run by OnDrop after the item has been added to the player's location; the base only
    /// confirms.
    /// </summary>
    protected virtual void ItemDropped()
    {
        Say($"You drop {TheDesc}.");
    }

    /// <summary>
    /// The four put hooks are called by HandleObjectIntoContainer after the move; each base version
    /// prints one sentence naming the container.
    /// </summary>
    protected virtual void ItemPutOnto(Container container)
    {
        Say($"You put {TheDesc} onto {container.TheDesc}.");
    }
    protected virtual void ItemPutInto(Container container)
    {
        Say($"You put {TheDesc} into {container.TheDesc}.");
    }
    protected virtual void ItemPutBehind(Container container)
    {
        Say($"You put {TheDesc} behind {container.TheDesc}.");
    }
    protected virtual void ItemPutUnder(Container container)
    {
        Say($"You put {TheDesc} under {container.TheDesc}.");
    }

    /// <summary>
    /// Runs after Describe in OnLookAt and records Examined, so later code can test
    /// HasState(ItemState.Examined).
    /// </summary>
    protected virtual void AfterLookedAt()
    {
        SetState(ItemState.Examined);
    }

    #endregion

    #region Verb handling

    /// <summary>
    /// Run-time handlers come first: a simple key is tried before a complex one, and the complex
    /// dictionary is consulted only when no simple key exists. A handler returning true ends
    /// dispatch. One returning false, or no key at all, falls through to the built-in tests, which
    /// run in order with the first match returning its On* result.
    /// </summary>
    public virtual bool HandleCommand(CommandContext ctx)
    {
        var handlerCode = ctx.GetHandlerCode();
        if (handlerCode != null && simpleVerbHandlers.ContainsKey(handlerCode))
        {
            if (simpleVerbHandlers[handlerCode]())
            {
                return true;
            }
        }
        else if (handlerCode != null && complexVerbHandlers.ContainsKey(handlerCode))
        {
            // A complex handler receives ctx.IndirectObject, the second item in a command such as
            // "unlock door with key".
            if (complexVerbHandlers[handlerCode](ctx.IndirectObject))
            {
                return true;
            }
        }
        {
            // Break splits on the indirect preposition: none goes to OnBreak and "with" goes to
            // OnBreakWith.
            if (ctx.Verb == Dict.Verbs.Break && !ctx.IndirectPreposition.HasValue) { return OnBreak(); }
            if (ctx.Verb == Dict.Verbs.Break && ctx.IndirectPreposition == Dict.Prepositions.With) { return OnBreakWith(ctx.IndirectObject); }
            if (ctx.IsVerb(Dict.Verbs.Brew)) { return OnBrew(); }
            if (ctx.IsVerb(Dict.Verbs.Cast)) { return OnCast(); }
            if (ctx.Verb == Dict.Verbs.Cast && ctx.IndirectPreposition == Dict.Prepositions.On) { return OnCastOn(ctx.IndirectObject); }
            if (ctx.Verb == Dict.Verbs.Clean && !ctx.IndirectPreposition.HasValue) { return OnClean(); }
            if (ctx.Verb == Dict.Verbs.Clean && ctx.IndirectPreposition == Dict.Prepositions.With) { return OnCleanWith(ctx.IndirectObject); }
            if (ctx.Verb == Dict.Verbs.Close && !ctx.Preposition.HasValue) { return OnClose(); }
            // Cut splits on postposition and indirect preposition. "cut rope" reaches OnCut, "cut
            // off rope" reaches OnCutOff, "cut off rope with knife" reaches OnCutOffWith and "cut
            // rope from post" reaches OnCutFrom. The "off" forms come before the plain
            // "with"/"from" forms, so "cut off ... with" lands on OnCutOffWith.
            if (ctx.Verb == Dict.Verbs.Cut && !ctx.IndirectPreposition.HasValue && !ctx.Postposition.HasValue) { return OnCut(); }
            if (ctx.Verb == Dict.Verbs.Cut && ctx.Postposition == Dict.Postpositions.Off && !ctx.IndirectPreposition.HasValue) { return OnCutOff(); }
            if (ctx.Verb == Dict.Verbs.Cut && ctx.Postposition == Dict.Postpositions.Off && ctx.IndirectPreposition == Dict.Prepositions.With) { return OnCutOffWith(ctx.IndirectObject); }
            if (ctx.Verb == Dict.Verbs.Cut && ctx.Postposition == Dict.Postpositions.Off && ctx.IndirectPreposition == Dict.Prepositions.From) { return OnCutOffFrom(ctx.IndirectObject); }
            if (ctx.Verb == Dict.Verbs.Cut && ctx.IndirectPreposition == Dict.Prepositions.With) { return OnCutWith(ctx.IndirectObject); }
            if (ctx.Verb == Dict.Verbs.Cut && ctx.IndirectPreposition == Dict.Prepositions.From) { return OnCutFrom(ctx.IndirectObject); }
            // Climb dispatches on the postposition alone; any postposition other than down, up,
            // out or in matches none of these tests.
            if (ctx.Verb == Dict.Verbs.Climb && !ctx.Postposition.HasValue) { return OnClimb(); }
            if (ctx.Verb == Dict.Verbs.Climb && ctx.Postposition == Dict.Postpositions.Down) { return OnClimbDown(); }
            if (ctx.Verb == Dict.Verbs.Climb && ctx.Postposition == Dict.Postpositions.Up) { return OnClimbUp(); }
            if (ctx.Verb == Dict.Verbs.Climb && ctx.Postposition == Dict.Postpositions.Out) { return OnClimbOut(); }
            if (ctx.Verb == Dict.Verbs.Climb && ctx.Postposition == Dict.Postpositions.In) { return OnClimbIn(); }
            if (ctx.Verb == Dict.Verbs.Dig && ctx.Preposition == Dict.Prepositions.With) { return OnDigWith(); }
            if (ctx.Verb == Dict.Verbs.Drink && !ctx.Preposition.HasValue) { return OnDrink(); }
            if (ctx.Verb == Dict.Verbs.Drop && !ctx.Preposition.HasValue) { return OnDrop(); }
            if (ctx.Verb == Dict.Verbs.Eat && !ctx.Preposition.HasValue) { return OnEat(); }
            // Bare Enter requires an empty Argument. The "on" and "into" forms pass the raw
            // Argument text rather than an Item.
            if (ctx.Verb == Dict.Verbs.Enter && !ctx.Preposition.HasValue && string.IsNullOrWhiteSpace(ctx.Argument)) { return OnEnter(); }
            if (ctx.Verb == Dict.Verbs.Enter && ctx.Preposition == Dict.Prepositions.On && !string.IsNullOrWhiteSpace(ctx.Argument)) { return OnEnterOn(ctx.Argument); }
            if (ctx.Verb == Dict.Verbs.Enter && ctx.Preposition == Dict.Prepositions.Into && !string.IsNullOrWhiteSpace(ctx.Argument)) { return OnEnterInto(ctx.Argument); }
        }
        // Examine ends in OnLookAt by way of OnExamine, whichever prepositions IsVerb accepts.
        if (ctx.IsVerb(Dict.Verbs.Examine)) { return OnExamine(); }
        if (ctx.Verb == Dict.Verbs.Fill && !ctx.IndirectPreposition.HasValue) { return OnFill(); }
        if (ctx.Verb == Dict.Verbs.Fill && ctx.IndirectPreposition == Dict.Prepositions.With) { return OnFillWith(ctx.IndirectObject); }
        if (ctx.Verb == Dict.Verbs.Fill && ctx.IndirectPreposition == Dict.Prepositions.From) { return OnFillFrom(ctx.IndirectObject); }
        if (ctx.Verb == Dict.Verbs.Fix && !ctx.IndirectPreposition.HasValue) { return OnFix(); }
        if (ctx.Verb == Dict.Verbs.Fix && ctx.IndirectPreposition == Dict.Prepositions.With) { return OnFixWith(ctx.IndirectObject); }
        if (ctx.Verb == Dict.Verbs.Flip && !ctx.Preposition.HasValue) { return OnFlip(); }
        if (ctx.Verb == Dict.Verbs.Force && !ctx.IndirectPreposition.HasValue && !ctx.Preposition.HasValue) { return OnForce(); }
        if (ctx.Verb == Dict.Verbs.Force && ctx.IndirectPreposition == Dict.Prepositions.With) { return OnForceWith(ctx.IndirectObject); }
        if (ctx.Verb == Dict.Verbs.Give && ctx.IndirectPreposition == Dict.Prepositions.To) { return OnGiveTo(ctx.IndirectObject); }
        if (ctx.Verb == Dict.Verbs.Hide && !ctx.IndirectPreposition.HasValue) { return OnHide(); }
        if (ctx.Verb == Dict.Verbs.Hide && ctx.IndirectPreposition == Dict.Prepositions.Behind) { return OnHideBehind(ctx.IndirectObject); }
        if (ctx.Verb == Dict.Verbs.Hide && ctx.IndirectPreposition == Dict.Prepositions.Under) { return OnHideUnder(ctx.IndirectObject); }
        // Hit is routed to the attack handlers.
        if (ctx.Verb == Dict.Verbs.Hit && !ctx.IndirectPreposition.HasValue) { return OnAttack(); }
        if (ctx.Verb == Dict.Verbs.Hit && ctx.IndirectPreposition == Dict.Prepositions.With) { return OnAttackWith(ctx.IndirectObject); }
        if (ctx.Verb == Dict.Verbs.Kick && !ctx.IndirectPreposition.HasValue) { return OnKick(); }
        // "in" and "into" are treated alike, and so are "on" and "onto".
        if (ctx.Verb == Dict.Verbs.Lie && (ctx.Preposition == Dict.Prepositions.In || ctx.Preposition == Dict.Prepositions.Into)) { return OnLieInto(); }
        if (ctx.Verb == Dict.Verbs.Lie && (ctx.Preposition == Dict.Prepositions.On || ctx.Preposition == Dict.Prepositions.Onto)) { return OnLieOnto(); }
        if (ctx.Verb == Dict.Verbs.Lock && !ctx.IndirectPreposition.HasValue) { return OnLock(); }
        if (ctx.Verb == Dict.Verbs.Lock && ctx.IndirectPreposition == Dict.Prepositions.With) { return OnLockWith(ctx.IndirectObject); }
        if (ctx.Verb == Dict.Verbs.Look && ctx.Preposition == Dict.Prepositions.At) { return OnLookAt(); }
        if (ctx.Verb == Dict.Verbs.Look && ctx.Preposition == Dict.Prepositions.Over) { return OnLookOver(); }
        if (ctx.Verb == Dict.Verbs.Look && ctx.Preposition == Dict.Prepositions.Under) { return OnLookUnder(); }
        if (ctx.Verb == Dict.Verbs.Look && ctx.Preposition == Dict.Prepositions.Behind) { return OnLookBehind(); }
        if (ctx.Verb == Dict.Verbs.Lubricate && !ctx.IndirectPreposition.HasValue) { return OnLubricate(); }
        if (ctx.Verb == Dict.Verbs.Lubricate && ctx.IndirectPreposition == Dict.Prepositions.With) { return OnLubricateWith(ctx.IndirectObject); }
        if (ctx.Verb == Dict.Verbs.Open && !ctx.Preposition.HasValue) { return OnOpen(); }
        if (ctx.Verb == Dict.Verbs.Pet && !ctx.IndirectPreposition.HasValue) { return OnPet(); }
        if (ctx.Verb == Dict.Verbs.Pet && ctx.IndirectPreposition == Dict.Prepositions.With) { return OnPetWith(ctx.IndirectObject); }
        // Pick with no preposition goes to OnPickUp, which takes the item.
        if (ctx.Verb == Dict.Verbs.Pick && !ctx.Preposition.HasValue) { return OnPickUp(); }
        if (ctx.Verb == Dict.Verbs.Pour && ctx.IndirectPreposition == Dict.Prepositions.Into) { return OnPourInto(ctx.IndirectObject); }
        if (ctx.Verb == Dict.Verbs.Pour && ctx.IndirectPreposition == Dict.Prepositions.In) { return OnPourIn(ctx.IndirectObject); }
        if (ctx.Verb == Dict.Verbs.Pour && ctx.IndirectPreposition == Dict.Prepositions.Onto) { return OnPourOnto(ctx.IndirectObject); }
        if (ctx.Verb == Dict.Verbs.Pour && ctx.IndirectPreposition == Dict.Prepositions.On) { return OnPourOn(ctx.IndirectObject); }
        if (ctx.Verb == Dict.Verbs.Pull && !ctx.Preposition.HasValue) { return OnPull(); }
        if (ctx.Verb == Dict.Verbs.Push && !ctx.Preposition.HasValue) { return OnPush(); }
        // Put with no target is treated as a drop.
        if (ctx.Verb == Dict.Verbs.Put && !ctx.IndirectPreposition.HasValue) { return OnDrop(); }
        if (ctx.Verb == Dict.Verbs.Put && (ctx.IndirectPreposition == Dict.Prepositions.On || ctx.IndirectPreposition == Dict.Prepositions.Onto)) { return OnPutOnto(ctx.IndirectObject); }
        if (ctx.Verb == Dict.Verbs.Put && (ctx.IndirectPreposition == Dict.Prepositions.In || ctx.IndirectPreposition == Dict.Prepositions.Into)) { return OnPutInto(ctx.IndirectObject); }
        if (ctx.Verb == Dict.Verbs.Put && ctx.IndirectPreposition == Dict.Prepositions.Under) { return OnPutUnder(ctx.IndirectObject); }
        if (ctx.Verb == Dict.Verbs.Put && ctx.IndirectPreposition == Dict.Prepositions.Behind) { return OnPutBehind(ctx.IndirectObject); }
        if (ctx.Verb == Dict.Verbs.Read && !ctx.IndirectPreposition.HasValue) { return OnRead(); }
        if (ctx.Verb == Dict.Verbs.Replace && !ctx.IndirectPreposition.HasValue) { return OnReplace(); }
        if (ctx.Verb == Dict.Verbs.Search && !ctx.Preposition.HasValue) { return OnSearch(); }
        if (ctx.Verb == Dict.Verbs.Search && ctx.Preposition == Dict.Prepositions.Behind) { return OnSearchBehind(); }
        if (ctx.Verb == Dict.Verbs.Search && ctx.Preposition == Dict.Prepositions.Under) { return OnSearchUnder(); }
        // Sit uses the IsVerb overload that pairs the verb with a preposition, accepting in/into
        // and on/onto.
        if (ctx.IsVerb(Dict.Verbs.Sit, Dict.Prepositions.In) || ctx.IsVerb(Dict.Verbs.Sit, Dict.Prepositions.Into)) { return OnSitInto(); }
        if (ctx.IsVerb(Dict.Verbs.Sit, Dict.Prepositions.On) || ctx.IsVerb(Dict.Verbs.Sit, Dict.Prepositions.Onto)) { return OnSitOnto(); }
        if (ctx.Verb == Dict.Verbs.Steal && !ctx.Preposition.HasValue) { return OnSteal(); }
        if (ctx.Verb == Dict.Verbs.Talk && ctx.Preposition == Dict.Prepositions.To) { return OnTalkTo(); }
        if (ctx.Verb == Dict.Verbs.Talk && ctx.Preposition == Dict.Prepositions.With) { return OnTalkWith(); }
        // Take Off is tested before plain Take and accepts "off" in either preposition slot; plain
        // Take needs both slots empty.
        if (ctx.Verb == Dict.Verbs.Take && (ctx.Preposition == Dict.Prepositions.Off || ctx.IndirectPreposition == Dict.Prepositions.Off)) { return OnTakeOff(); }
        if (ctx.Verb == Dict.Verbs.Take && !ctx.Preposition.HasValue && !ctx.IndirectPreposition.HasValue) { return OnTake(); }
        if (ctx.Verb == Dict.Verbs.Tie && !ctx.IndirectPreposition.HasValue) { return OnTie(); }
        if (ctx.Verb == Dict.Verbs.Tie && (ctx.IndirectPreposition == Dict.Prepositions.To || ctx.IndirectPreposition == Dict.Prepositions.Onto)) { return OnTieTo(ctx.IndirectObject); }
        if (ctx.Verb == Dict.Verbs.Turn && !ctx.Preposition.HasValue && !ctx.IndirectPreposition.HasValue) { return OnTurn(); }
        // "on" and "off" may arrive as the direct or the indirect preposition.
        if (ctx.Verb == Dict.Verbs.Turn && (ctx.Preposition == Dict.Prepositions.On || ctx.IndirectPreposition == Dict.Prepositions.On)) { return OnTurnOn(); }
        if (ctx.Verb == Dict.Verbs.Turn && (ctx.Preposition == Dict.Prepositions.Off || ctx.IndirectPreposition == Dict.Prepositions.Off)) { return OnTurnOff(); }
        // VerbParameter becomes the direction and Argument is parsed as the setting, so "turn dial
        // to 5" passes 5. A non-numeric Argument makes Int32.Parse throw FormatException.
        if (ctx.Verb == Dict.Verbs.Turn && ctx.IndirectPreposition == Dict.Prepositions.To) { return OnTurnTo(ctx.VerbParameter, Int32.Parse(ctx.Argument)); }
        if (ctx.Verb == Dict.Verbs.Unlock && !ctx.IndirectPreposition.HasValue) { return OnUnlock(); }
        if (ctx.Verb == Dict.Verbs.Unlock && ctx.IndirectPreposition == Dict.Prepositions.With) { return OnUnlockWith(ctx.IndirectObject); }
        if (ctx.Verb == Dict.Verbs.Untie && !ctx.IndirectPreposition.HasValue) { return OnUntie(); }
        if (ctx.Verb == Dict.Verbs.Untie && ctx.IndirectPreposition == Dict.Prepositions.From) { return OnUntieFrom(ctx.IndirectObject); }
        if (ctx.Verb == Dict.Verbs.Use && !ctx.IndirectPreposition.HasValue) { return OnUse(); }
        if (ctx.Verb == Dict.Verbs.Use && ctx.IndirectPreposition == Dict.Prepositions.With) { return OnUseWith(ctx.IndirectObject); }
        if (ctx.Verb == Dict.Verbs.Use && ctx.IndirectPreposition == Dict.Prepositions.On) { return OnUseOn(ctx.IndirectObject); }
        if (ctx.Verb == Dict.Verbs.Wear && !ctx.Preposition.HasValue) { return OnWear(); }
        if (ctx.Verb == Dict.Verbs.Whisper && ctx.Preposition == Dict.Prepositions.To) { return OnWhisperTo(); }
        if (ctx.Verb == Dict.Verbs.Whisper && ctx.Preposition == Dict.Prepositions.With) { return OnWhisperWith(); }
        if (ctx.Verb == Dict.Verbs.Yell && ctx.Preposition == Dict.Prepositions.To) { return OnYellTo(); }
        if (ctx.Verb == Dict.Verbs.Yell && ctx.Preposition == Dict.Prepositions.With) { return OnYellWith(); }

        // No rule matched, so false reports that this item did not handle the command.
        return false;
    }

    #endregion

    #region Verb processing configuration

    /// <summary>
    /// The key is the verb code as decimal text, so verb 12 gives "12"; it must equal the string
    /// ctx.GetHandlerCode() returns. Registering the same key again replaces the earlier handler.
    /// </summary>
    public void RegisterVerbHandler(int verb, Func<bool> handler)
    {
        var key = $"{verb}";
        simpleVerbHandlers[key] = handler;
    }
    /// <summary>
    /// Verb 12 with preposition 3 gives "12-3".
    /// </summary>
    public void RegisterVerbHandler(int verb, int preposition, Func<bool> handler)
    {
        var key = $"{verb}-{preposition}";
        simpleVerbHandlers[key] = handler;
    }
    /// <summary>
    /// Verb 12, indirect preposition 5 and item "key" give "12--5-key". Keys of this form are kept
    /// apart from the simple handlers.
    /// </summary>
    public void RegisterVerbHandler(int verb, int indirectPreposition, string itemId, Func<Item, bool> handler)
    {
        var key = $"{verb}--{indirectPreposition}-{itemId}";
        complexVerbHandlers[key] = handler;
    }

    /// <summary>
    /// One wrapper serves both "use X on T" and "use X with T". Its key holds typeof(T).Name, the
    /// class name, not an InternalId. The wrapper casts with as, so an object that is not a T
    /// reaches the handler as null, and it always returns true, which ends dispatch.
    /// </summary>
    public void RegisterUseWithAndOnHandler<T>(Action<T> handler) where T : Item
    {
        var h = new Func<Item, bool>(item => { handler(item as T); return true; });
        RegisterVerbHandler(Dict.Verbs.Use, Dict.Prepositions.On, typeof(T).Name, h);
        RegisterVerbHandler(Dict.Verbs.Use, Dict.Prepositions.With, typeof(T).Name, h);
    }

    #endregion

    /// <summary>
    /// Like most On* defaults, this answers with a message and returns true, so HandleCommand
    /// treats the command as handled by the refusal.
    /// </summary>
    protected virtual bool OnAttack()
    {
        Say("Vandalism is not tolerated in this game.");
        return true;
    }
    protected virtual bool OnAttackWith(Item indirectObject)
    {
        Say("Vandalism is not tolerated in this game.");
        return true;
    }
    protected virtual bool OnBreak()
    {
        Say("Vandalism is not tolerated in this game.");
        return true;
    }
    protected virtual bool OnBreakWith(Item objectToUse)
    {
        Say("Vandalism is not tolerated in this game.");
        return true;
    }
    protected virtual bool OnBrew()
    {
        Say("You think you are some kind of alchemist or something?");
        return true;
    }
    /// <summary>
    /// OnCast and OnCastOn both defer their wording to SayCannotCast.
    /// </summary>
    protected virtual bool OnCast()
    {
        SayCannotCast();
        return true;
    }
    protected virtual bool OnCastOn(Item indirectObject)
    {
        SayCannotCast();
        return true;
    }
    protected virtual bool OnClimb()
    {
        Say($"You cannot climb {TheDesc}.");
        return true;
    }
    protected virtual bool OnClimbDown()
    {
        Say($"You cannot climb down {TheDesc}.");
        return true;
    }
    protected virtual bool OnClimbUp()
    {
        Say($"You cannot climb up {TheDesc}.");
        return true;
    }
    protected virtual bool OnClimbOut()
    {
        Say($"You cannot climb out {TheDesc}.");
        return true;
    }
    protected virtual bool OnClimbIn()
    {
        Say($"You cannot climb in {TheDesc}.");
        return true;
    }
    /// <summary>
    /// The wording depends on the runtime type: Spell, then Actor, then any other item.
    /// </summary>
    protected virtual void SayCannotCast()
    {
        if (this is Spell)
        {
            Say("You wave your hands and say mumble-jumble words, but nothing happens.");
        }
        else if (this is Actor)
        {
            Say($"{TheDesc.Capitalize()} {IsOrAre} most certainly nothing you can cast, nor would {TheDesc} be happy about it.");
        }
        else
        {
            Say($"{TheDesc.Capitalize()} {IsOrAre} most certainly nothing you can cast.");
        }
    }

    /// <summary>
    /// For a plural item this prints, for example, "The coins do not require cleaning.".
    /// </summary>
    protected virtual bool OnClean()
    {
        Say(TheDesc.Capitalize() + " " + DoOrDoes + " not require cleaning.");
        return true;
    }
    protected virtual bool OnCleanWith(Item indirectObject)
    {
        Say(TheDesc.Capitalize() + " cannot be cleaned with " + indirectObject.TheDesc + ".");
        return true;
    }

    /// <summary>
    /// Calls the engine directly, which has the same effect as Say.
    /// </summary>
    protected virtual bool OnClose()
    {
        GameContext.Instance.Engine.Say(TheDesc.Capitalize() + " cannot be closed.");
        return true;
    }
    protected virtual bool OnCut()
    {
        Say($"You cannot cut {TheDesc}.");
        return true;
    }
    protected virtual bool OnCutOff()
    {
        Say($"You cannot cut off {TheDesc}.");
        return true;
    }
    protected virtual bool OnCutWith(Item withObject)
    {
        Say($"You cannot cut {TheDesc} with {withObject.TheDesc}.");
        return true;
    }
    protected virtual bool OnCutOffWith(Item withObject)
    {
        Say($"You cannot cut off {TheDesc} with {withObject.TheDesc}.");
        return true;
    }
    protected virtual bool OnCutFrom(Item fromObject)
    {
        Say($"You cannot cut {TheDesc} from {fromObject.TheDesc}.");
        return true;
    }
    protected virtual bool OnCutOffFrom(Item fromObject)
    {
        Say($"You cannot cut off {TheDesc} from {fromObject.TheDesc}.");
        return true;
    }

    protected virtual bool OnDigWith()
    {
        Say($"You cannot dig with {TheDesc}.");
        return true;
    }

    protected virtual bool OnDrink()
    {
        Say($"You cannot drink {TheDesc}.");
        return true;
    }

    /// <summary>
    /// "Held" means Container is the player itself, so an item inside a carried container counts as
    /// not held. When not held, an Actor, a Fixed item and a missing item each get their own
    /// message. When held but Fixed, the item stays put. Otherwise it moves to the player's
    /// location.
    /// </summary>
    protected virtual bool OnDrop()
    {
        var player = GameContext.Instance.GameState.Player;
        if (this.Container != player)
        {
            if (this is Actor)
            {
                Say($"{TheDesc.Capitalize()} {DoOrDoes} not take kindly to dropping. I would advice against it.");
            }
            else if (HasFlag(ItemFlags.Fixed))
            {
                Say("I would think " + TheDesc + " cannot be dropped.");
            }
            else
            {
                Say("You do not have " + TheDesc + ".");
            }
        }
        else if (HasFlag(ItemFlags.Fixed))
        {
            Say(TheDesc.Capitalize() + " cannot be dropped.");
        }
        else
        {
            // AddContent runs before ItemDropped, so an override of the hook runs after the item
            // has been placed in the room.
            player.Location.AddContent(this);
            ItemDropped();
        }
        return true;
    }

    protected virtual bool OnEat()
    {
        Say($"You cannot eat {TheDesc}.");
        return true;
    }

    /// <summary>
    /// EntryDirection comes from the "entryDirection" property; when set, entering the item moves
    /// the player in that direction, and None gives the refusal.
    /// </summary>
    protected virtual bool OnEnter()
    {
        if (EntryDirection != RoomDirections.None)
        {
            GameState.Player.MakePlayerMove(EntryDirection);
            return true;
        }
        Say($"I don't know how to enter {TheDesc}.");
        return true;
    }
    protected virtual bool OnEnterInto(string whatIsEntered)
    {
        Say($"I have no idea how to enter {whatIsEntered} into {TheDesc}.");
        return true;
    }
    protected virtual bool OnEnterOn(string whatIsEntered)
    {
        Say($"I have no idea how to enter {whatIsEntered} on {TheDesc}.");
        return true;
    }

    /// <summary>
    /// Examine and look-at share one path, so overriding OnLookAt covers both commands.
    /// </summary>
    protected virtual bool OnExamine()
    {
        return OnLookAt();
    }

    protected virtual bool OnFill()
    {
        Say(TheDesc.Capitalize() + " cannot be filled.");
        return true;
    }
    protected virtual bool OnFillWith(Item indirectObject)
    {
        Say(TheDesc.Capitalize() + " cannot be filled.");
        return true;
    }
    protected virtual bool OnFillFrom(Item indirectObject)
    {
        Say(TheDesc.Capitalize() + " cannot be filled.");
        return true;
    }
    protected virtual bool OnFix()
    {
        Say(TheDesc.Capitalize() + " " + DoOrDoes + " not require fixing.");
        return true;
    }
    protected virtual bool OnFixWith(Item indirectObject)
    {
        Say(TheDesc.Capitalize() + " " + DoOrDoes + " not require fixing.");
        return true;
    }

    protected virtual bool OnFlip()
    {
        Say(TheDesc.Capitalize() + " cannot be flipped.");
        return true;
    }
    protected virtual bool OnForce()
    {
        Say(TheDesc.Capitalize() + " " + DoOrDoes + " not require forcing.");
        return true;
    }
    protected virtual bool OnForceWith(Item indirectObject)
    {
        Say(TheDesc.Capitalize() + " " + DoOrDoes + " not require forcing.");
        return true;
    }
    /// <summary>
    /// Checks run in order: an Actor cannot be given away, the recipient must be an Actor, the item
    /// must not be Fixed, and the item must sit in the player's inventory or directly in the
    /// player's location. Only then does the recipient's CanAccept decide between Accept and
    /// Refuse.
    /// </summary>
    protected virtual bool OnGiveTo(Item indirectObject)
    {
        if (this is Actor)
        {
            Say($"You cannot give away {TheDesc}.");
            return true;
        }
        if (indirectObject is not Actor)
        {
            Say($"It is impossible to give {TheDesc} to {indirectObject.TheDesc}. Try giving it to a person.");
        }
        else if (HasFlag(ItemFlags.Fixed))
        {
            SayFixedItem("you can't give it to anyone.");
        }
        else if (this.Container != GameState.Player && this.Container != GameState.Player.Location)
        {
            Say("You don't have " + TheDesc + ".");
        }
        else
        {
            // This cast cannot fail, because an earlier branch already handled recipients that are
            // not an Actor.
            var actor = (Actor)indirectObject;
            if (actor.CanAccept(this))
            {
                actor.Accept(this);
            }
            else
            {
                actor.Refuse(this);
            }
        }
        return true;
    }
    protected virtual bool OnHide()
    {
        Say($"You cannot hide {TheDesc}.");
        return true;
    }

    protected virtual bool OnHideBehind(Item indirectObject)
    {
        Say($"You cannot hide {TheDesc} behind {indirectObject.TheDesc}.");
        return true;
    }
    protected virtual bool OnHideUnder(Item indirectObject)
    {
        Say($"You cannot hide {TheDesc} under {indirectObject.TheDesc}.");
        return true;
    }
    protected virtual bool OnKick()
    {
        Say("Vandalism is not tolerated in this game.");
        return true;
    }
    protected virtual bool OnLieInto()
    {
        Say($"You cannot lie into {TheDesc}.");
        return true;
    }
    protected virtual bool OnLieOnto()
    {
        Say($"You cannot lie onto {TheDesc}.");
        return true;
    }
    /// <summary>
    /// Asks for a tool only when the item could really be locked: Closable, Lockable, Closed and
    /// not yet Locked. OnLockWith applies the same test but turns down every tool, so a subclass
    /// supplies the key that works.
    /// </summary>
    protected virtual bool OnLock()
    {
        if (HasFlag(ItemFlags.Closable) && HasFlag(ItemFlags.Lockable) && HasState(ItemState.Closed) && !HasState(ItemState.Locked))
        {
            Say($"Please specify with what do you intend to lock {TheDesc}.");
        }
        else
        {
            Say($"{TheDesc.Capitalize()} cannot be locked.");
        }
        return true;
    }
    protected virtual bool OnLockWith(Item withObject)
    {
        if (HasFlag(ItemFlags.Closable) && HasFlag(ItemFlags.Lockable) && HasState(ItemState.Closed) && !HasState(ItemState.Locked))
        {
            Say($"{withObject.TheDesc.Capitalize()} {DoOrDoes} not lock {TheDesc}.");
        }
        else
        {
            Say($"That makes no sense, you cannot lock {TheDesc} with {withObject.TheDesc}.");
        }
        return true;
    }
    /// <summary>
    /// Describe runs before AfterLookedAt, so on the first look an override of Describe still sees
    /// the item without the Examined bit.
    /// </summary>
    protected virtual bool OnLookAt()
    {
        Describe(true);
        AfterLookedAt();
        return true;
    }
    protected virtual bool OnLookBehind()
    {
        GameContext.Instance.Engine.Say($"You cannot look behind {TheDesc}.");
        return true;
    }
    protected virtual bool OnLookOver()
    {
        GameContext.Instance.Engine.Say($"You cannot look over {TheDesc}.");
        return true;
    }
    protected virtual bool OnLookUnder()
    {
        GameContext.Instance.Engine.Say($"There is nothing special under {TheDesc}.");
        return true;
    }
    protected virtual bool OnLubricate()
    {
        Say($"{TheDesc.Capitalize()} {IsOrAre} not something you want to lubricate.");
        return true;
    }
    protected virtual bool OnLubricateWith(Item indirectObject)
    {
        Say($"{TheDesc.Capitalize()} {IsOrAre} not something you want to lubricate.");
        return true;
    }
    protected virtual bool OnOpen()
    {
        GameContext.Instance.Engine.Say(TheDesc.Capitalize() + " cannot be opened.");
        return true;
    }
    protected virtual bool OnPet()
    {
        Say($"I don't think {TheDesc} requires any petting.");
        return true;
    }
    protected virtual bool OnPetWith(Item withObject)
    {
        Say($"I don't think {TheDesc} requires any petting.");
        return true;
    }
    /// <summary>
    /// Picking up is an alias for taking and shares every check.
    /// </summary>
    protected virtual bool OnPickUp()
    {
        return OnTake();
    }
    /// <summary>
    /// The "in" form defers to the "into" form, and the "on" form below defers to "onto", so
    /// overriding the longer form covers both.
    /// </summary>
    protected virtual bool OnPourIn(Item indirectObject)
    {
        return OnPourInto(indirectObject);
    }
    protected virtual bool OnPourInto(Item indirectObject)
    {
        Say(TheDesc.Capitalize() + " cannot be poured.");
        return true;
    }
    protected virtual bool OnPourOn(Item indirectObject)
    {
        return OnPourOnto(indirectObject);
    }
    protected virtual bool OnPourOnto(Item indirectObject)
    {
        Say(TheDesc.Capitalize() + " cannot be poured.");
        return true;
    }
    protected virtual bool OnPull()
    {
        Say(TheDesc.Capitalize() + " will not budge.");
        return true;
    }
    protected virtual bool OnPush()
    {
        GameContext.Instance.Engine.Say(TheDesc.Capitalize() + " will not budge.");
        return true;
    }

    /// <summary>
    /// Placement is allowed when the container has either the native flag or the Allow variant for
    /// that position; putting something into a box needs InContainer or AllowInContainer. Any other
    /// state value returns false.
    /// </summary>
    protected virtual bool CanMoveObjectIntoContainer(Container container, ItemState containedLocation)
    {
        switch (containedLocation)
        {
            case ItemState.IsIn: return container.HasFlag(ItemFlags.InContainer) || container.HasFlag(ItemFlags.AllowInContainer);
            case ItemState.IsOn: return container.HasFlag(ItemFlags.OnContainer) || container.HasFlag(ItemFlags.AllowOnContainer);
            case ItemState.IsBehind: return container.HasFlag(ItemFlags.BehindContainer) || container.HasFlag(ItemFlags.AllowBehindContainer);
            case ItemState.IsUnder: return container.HasFlag(ItemFlags.UnderContainer) || container.HasFlag(ItemFlags.AllowUnderContainer);
            default:
                return false;
        }
    }

    /// <summary>
    /// Three outcomes are possible: within the same container the item is repositioned or reported
    /// as already there; a container that accepts it receives it; otherwise the container explains
    /// the refusal.
    /// </summary>
    protected virtual void HandleObjectIntoContainer(Container container, ItemState containedLocation)
    {
        // Already in this container: when the placement bit is set the message says so, and
        // otherwise the item is removed and re-added with the new placement, for example moving
        // from on a shelf to behind it. CanAddContent is not consulted on this path.
        if (this.Container == container)
        {
            if (HasState(containedLocation))
            {
                SayIsAlreadyThere();
                return;
            }
            container.RemoveContent(this);
            container.AddContent(this, containedLocation, false);
            InvokeEventHandler();
            return;
        }

        if (container.CanAddContent(this))
        {
            container.AddContent(this, containedLocation);
            InvokeEventHandler();
            return;
        }

        container.ExplainWhyCannotAdd(this);

        // These local functions capture container and containedLocation. Only the four placement
        // states are valid, and any other throws NotSupportedException; the OnPut* callers pass
        // only those four.
        void SayIsAlreadyThere()
        {
            string message;

            switch (containedLocation)
            {
                case ItemState.IsIn: message = $"{TheDesc.Capitalize()} {IsOrAre} already in {container.TheDesc}."; break;
                case ItemState.IsOn: message = $"{TheDesc.Capitalize()} {IsOrAre} already on {container.TheDesc}."; break;
                case ItemState.IsBehind: message = $"{TheDesc.Capitalize()} {IsOrAre} already behind {container.TheDesc}."; break;
                case ItemState.IsUnder: message = $"{TheDesc.Capitalize()} {IsOrAre} already under {container.TheDesc}."; break;
                default:
                    throw new NotSupportedException();
            }

            Say(message);
        }

        void InvokeEventHandler()
        {
            // Clothing the player is wearing is taken off before the placement message is printed.
            if ((this is Wearable clothing) && (GameState.Player.IsWorn(clothing)))
            {
                clothing.TakeOff();
            }

            switch (containedLocation)
            {
                case ItemState.IsIn: ItemPutInto(container); break;
                case ItemState.IsOn: ItemPutOnto(container); break;
                case ItemState.IsBehind: ItemPutBehind(container); break;
                case ItemState.IsUnder: ItemPutUnder(container); break;
                default:
                    throw new NotSupportedException();
            }
        }
    }

    /// <summary>
    /// Shared shape of the put family: a Fixed item gets SayFixedItem with a tail naming the
    /// target. Next, the current container may block the removal. Last, the target must be a
    /// Container that accepts this kind of placement. Every branch returns true.
    /// </summary>
    protected virtual bool OnPutOnto(Item indirectObject)
    {
        if (this.HasFlag(ItemFlags.Fixed))
        {
            SayFixedItem($"you cannot put {ItOrThem} onto {indirectObject.TheDesc}.");
        }
        else
        {
            // The player's inventory never blocks a removal, and an item with no container skips
            // the check.
            if (this.Container != null && this.Container != this.GameState.Player && !this.Container.CanRemoveContent(this))
            {
                this.Container.ExplainWhyCannotRemove(this);
                return true;
            }

            if ((indirectObject is Container container) && CanMoveObjectIntoContainer(container, ItemState.IsOn))
            {
                HandleObjectIntoContainer(container, ItemState.IsOn);
            }
            else
            {
                Say($"You cannot put {TheDesc} onto {indirectObject.TheDesc}.");
            }
        }
        return true;
    }
    /// <summary>
    /// Same flow as OnPutOnto, with the IsIn placement.
    /// </summary>
    protected virtual bool OnPutInto(Item indirectObject)
    {
        if (this.HasFlag(ItemFlags.Fixed))
        {
            SayFixedItem($"you cannot put {ItOrThem} into {indirectObject.TheDesc}.");
        }
        else
        {
            if (this.Container != null && this.Container != this.GameState.Player && !this.Container.CanRemoveContent(this))
            {
                this.Container.ExplainWhyCannotRemove(this);
                return true;
            }

            if ((indirectObject is Container container) && CanMoveObjectIntoContainer(container, ItemState.IsIn))
            {
                HandleObjectIntoContainer(container, ItemState.IsIn);
            }
            else
            {
                Say($"You cannot put {TheDesc} into {indirectObject.TheDesc}.");
            }
        }
        return true;
    }
    /// <summary>
    /// Same flow as OnPutOnto, with the IsUnder placement.
    /// </summary>
    protected virtual bool OnPutUnder(Item indirectObject)
    {
        if (this.HasFlag(ItemFlags.Fixed))
        {
            SayFixedItem($"you cannot put {ItOrThem} under {indirectObject.TheDesc}.");
        }
        else
        {
            if (this.Container != null && this.Container != this.GameState.Player && !this.Container.CanRemoveContent(this))
            {
                this.Container.ExplainWhyCannotRemove(this);
                return true;
            }

            if ((indirectObject is Container container) && CanMoveObjectIntoContainer(container, ItemState.IsUnder))
            {
                HandleObjectIntoContainer(container, ItemState.IsUnder);
            }
            else
            {
                Say($"You cannot put {TheDesc} under {indirectObject.TheDesc}.");
            }
        }
        return true;
    }
    /// <summary>
    /// Same flow as OnPutOnto, with the IsBehind placement.
    /// </summary>
    protected virtual bool OnPutBehind(Item indirectObject)
    {
        if (this.HasFlag(ItemFlags.Fixed))
        {
            SayFixedItem($"you cannot put {ItOrThem} behind {indirectObject.TheDesc}.");
        }
        else
        {
            if (this.Container != null && this.Container != this.GameState.Player && !this.Container.CanRemoveContent(this))
            {
                this.Container.ExplainWhyCannotRemove(this);
                return true;
            }

            if ((indirectObject is Container container) && CanMoveObjectIntoContainer(container, ItemState.IsBehind))
            {
                HandleObjectIntoContainer(container, ItemState.IsBehind);
            }
            else
            {
                Say($"You cannot put {TheDesc} behind {indirectObject.TheDesc}.");
            }
        }
        return true;
    }

    protected virtual bool OnRead()
    {
        Say($"{TheDesc.Capitalize()} {IsOrAre} not something you can read.");
        return true;
    }
    protected virtual bool OnReplace()
    {
        Say($"I have no idea how to replace {TheDesc}.");
        return true;
    }
    protected virtual bool OnSearchUnder()
    {
        Say($"Searching under {TheDesc} is not possible.");
        return true;
    }
    protected virtual bool OnSearchBehind()
    {
        Say($"Searching behind {TheDesc} is not possible.");
        return true;
    }
    protected virtual bool OnSearch()
    {
        Say($"You find nothing special about {TheDesc}.");
        return true;
    }
    protected virtual bool OnSitInto()
    {
        Say($"There is no need to sit in {TheDesc}.");
        return true;
    }
    protected virtual bool OnSitOnto()
    {
        Say($"There is no need to sit on {TheDesc}.");
        return true;
    }
    protected virtual bool OnSteal()
    {
        Say("In this game we don't tolerate criminal behavior.");
        return true;
    }


    /// <summary>
    /// Only the player is supported: for the player it runs the full OnTake, messages included, and
    /// any other actor throws NotSupportedException.
    /// </summary>
    internal bool ActorTakesItem(Actor actor)
    {
        if (actor is PlayerActor)
        {
            return OnTake();
        }

        throw new NotSupportedException();
    }

    /// <summary>
    /// Checks run in the same order as ExplainWhyCannotTakeItem, and changing one needs the same
    /// change in the other so the message matches the reason. An item already in the player's
    /// inventory is refused here.
    /// </summary>
    protected internal virtual bool CanActorTakeItem(Actor actor)
    {
        if (this is Actor)
        {
            // Other actors cannot be taken
            return false;
        }

        if (HasFlag(ItemFlags.Fixed))
        {
            // If the item is fixed we cannot take it
            return false;
        }

        if (this.Container == GameState.Player)
        {
            // If the item is already in player's inventory we cannot take it again
            return false;
        }

        if (this.Container != null && this.Container != this.GameState.Player && !this.Container.CanRemoveContent(this))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// The final "You may not take" branch is reached only when an override of CanActorTakeItem
    /// adds a refusal this method does not test for.
    /// </summary>
    protected internal virtual void ExplainWhyCannotTakeItem()
    {
        if (this is Actor)
        {
            Say($"{TheDesc.Capitalize()} {DoOrDoes} not want to get picked up by you or anyone else for that matter.");
        }
        else if (HasFlag(ItemFlags.Fixed))
        {
            SayFixedItem();
        }
        else if (this.Container == GameState.Player)
        {
            Say("You already have " + TheDesc + ".");
        }
        else if (this.Container != null && this.Container != this.GameState.Player && !this.Container.CanRemoveContent(this))
        {
            this.Container.ExplainWhyCannotRemove(this);
        }
        else
        {
            Say("You may not take " + TheDesc + ".");
        }
    }
    
    /// <summary>
    /// Adds the item to the player before ItemPickedUp, so the message, score and achievement
    /// follow only a completed move.
    /// </summary>
    protected virtual bool OnTake()
    {
        if (!CanActorTakeItem(GameState.Player))
        {
            ExplainWhyCannotTakeItem();
            return true;
        }

        GameState.Player.AddContent(this);
        ItemPickedUp();
        return true;
    }

    protected virtual bool OnTakeOff()
    {
        Say("You cannot take off " + TheDesc + ".");
        return true;
    }
    /// <summary>
    /// Talk, whisper and yell each route their "to" form to the "with" form, so one override covers
    /// both.
    /// </summary>
    protected virtual bool OnTalkTo()
    {
        return OnTalkWith();
    }
    protected virtual bool OnTalkWith()
    {
        GameContext.Instance.Engine.Say(TheDesc.Capitalize() + " " + DoOrDoes + " not look too talkative.");
        return true;
    }
    protected virtual bool OnTie()
    {
        Say(TheDesc.Capitalize() + " " + DoOrDoes + " not require tieing.");
        return true;
    }
    protected virtual bool OnTieTo(Item toObject)
    {
        Say(TheDesc.Capitalize() + " " + DoOrDoes + " not require tieing.");
        return true;
    }
    protected virtual bool OnTurn()
    {
        Say(TheDesc.Capitalize() + " cannot be turned.");
        return true;
    }
    protected virtual bool OnTurnOff()
    {
        Say(TheDesc.Capitalize() + " cannot be turned off.");
        return true;
    }
    protected virtual bool OnTurnOn()
    {
        Say(TheDesc.Capitalize() + " cannot be turned on.");
        return true;
    }
    /// <summary>
    /// The base refuses whatever direction and setting it receives.
    /// </summary>
    protected virtual bool OnTurnTo(int direction, int setting)
    {
        Say(TheDesc.Capitalize() + " cannot be turned anywhere.");
        return true;
    }
    protected virtual bool OnUnlock()
    {
        if (HasFlag(ItemFlags.Closable) && HasFlag(ItemFlags.Lockable) && HasState(ItemState.Closed) && HasState(ItemState.Locked))
        {
            Say($"Please specify with what do you intend to unlock {TheDesc}.");
        }
        else
        {
            Say($"It is not possible to unlock {TheDesc}.");
        }
        return true;
    }
    protected virtual bool OnUnlockWith(Item withObject)
    {
        if (HasFlag(ItemFlags.Closable) && HasFlag(ItemFlags.Lockable) && HasState(ItemState.Closed) && HasState(ItemState.Locked))
        {
            Say($"{withObject.TheDesc.Capitalize()} {DoOrDoes} not unlock {TheDesc}.");
        }
        else
        {
            Say($"That makes no sense, you cannot unlock {TheDesc} with {withObject.TheDesc}.");
        }
        return true;
    }
    protected virtual bool OnUntie()
    {
        Say($"{TheDesc.Capitalize()} cannot be untied.");
        return true;
    }
    protected virtual bool OnUntieFrom(Item fromObject)
    {
        Say($"{TheDesc.Capitalize()} cannot be untied from {fromObject.TheDesc}.");
        return true;
    }
    /// <summary>
    /// Use alone asks for more detail. OnUseOn defers to OnUseWith, so one override serves both
    /// forms, the same pairing RegisterUseWithAndOnHandler sets up.
    /// </summary>
    protected virtual bool OnUse()
    {
        Say("You will have to be more specific.");
        return true;
    }
    protected virtual bool OnUseOn(Item indirectObject)
    {
        return OnUseWith(indirectObject);
    }
    protected virtual bool OnUseWith(Item indirectObject)
    {
        Say("I don't know how to do that.");
        return true;
    }
    protected virtual bool OnWear()
    {
        Say($"You cannot wear {TheDesc}.");
        return true;
    }
    protected virtual bool OnWhisperTo()
    {
        return OnWhisperWith();
    }
    protected virtual bool OnWhisperWith()
    {
        GameContext.Instance.Engine.Say(TheDesc.Capitalize() + " " + DoOrDoes + " not look too talkative.");
        return true;
    }
    protected virtual bool OnYellTo()
    {
        return OnYellWith();
    }
    protected virtual bool OnYellWith()
    {
        GameContext.Instance.Engine.Say(TheDesc.Capitalize() + " " + DoOrDoes + " not look too talkative.");
        return true;
    }
}
