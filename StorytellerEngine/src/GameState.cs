/*
 * Holds the whole mutable state of a running game: a registry of every game object by internal id,
 * the rooms, items and actors, case-insensitive flags, string variables, scheduled events, score,
 * turn and achievements. Objects enter through the Add methods, which put each one into its list
 * and into AllGameObjects, the registry that Find, Save and Restore key on. The internal Setup
 * methods wire doors, create the player, start the play-time clock and copy achievements, and
 * Update fires the scheduled events against CurrentTurn. Save snapshots everything into
 * GameStateData, and Restore reapplies such a snapshot in two passes over the objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using StorytellerEngine.GameEntities;
using StorytellerEngine.Utils;

namespace StorytellerEngine
{
    public sealed class GameState
    {
        /// <summary>
        /// Registry of every room, item and actor by internal id. Several keys can point to one
        /// actor when AddActor is given older ids.
        /// </summary>
        public Dictionary<String, Item> AllGameObjects { get; } = new Dictionary<String, Item>();

        public List<Room> Rooms { get; } = new List<Room>();
        public List<Item> Items { get; } = new List<Item>();
        /// <summary>
        /// Only the Outside and Inside keys are ever filled, by MakeCommonItem. An item with both
        /// flags is in both lists.
        /// </summary>
        public Dictionary<ItemFlags, List<Item>> CommonItems { get; } = new Dictionary<ItemFlags, List<Item>>();

        public GameContext Context { get; }
        /// <summary>
        /// Null until SetupPlayer runs, so anything touching the player must come after it.
        /// </summary>
        public PlayerActor Player { get; private set; }

        public int MaxScore { get; set; } = 0;
        /// <summary>
        /// Stays null unless SetupAchievements found achievements in the game info. Achieve and
        /// SaveAchievements dereference it without a check.
        /// </summary>
        public List<Achievement>? Achievements { get; private set; }

        public int CurrentScore { get; set; }

        public int CurrentTurn { get; set; }
        public Random Random { get; } = new Random();

        /// <summary>
        /// The flag helpers lowercase the keys, so "Door" and "door" are one flag. Restore copies
        /// keys exactly as saved.
        /// </summary>
        public Dictionary<String, bool> Flags { get; } = new Dictionary<String, bool>();
        /// <summary>
        /// Every value is a string. Integers go in through ToString and come out through
        /// Int32.Parse.
        /// </summary>
        public Dictionary<String, String> Variables { get; } = new Dictionary<String, String>();

        /// <summary>
        /// Keyed by GenerateInternalName(owner id, event name), so each owner has at most one event
        /// per name, and setting it again replaces the old one.
        /// </summary>
        public Dictionary<String, GameEvent> Events { get; } = new Dictionary<String, GameEvent>();

        public GameState(GameContext context)
        {
            Context = context;
            CurrentScore = 0;
            CurrentTurn = 0;
        }

        #region Common game-state operations

        /// <summary>
        /// The new item takes the original's place in the same container. The original must have a
        /// container.
        /// </summary>
        public void SwapItems(Item originalItem, Item newItem)
        {
            var originalContainer = originalItem.Container!;
            originalContainer.RemoveContent(originalItem);
            originalContainer.AddContent(newItem);
        }

        public void RemoveItem(Item item)
        {
            item.Container!.RemoveContent(item);
        }
        
        /// <summary>
        /// With the default each call adds 1. AddScore(5) adds 5, prints "[score +5]" and then
        /// refreshes the title.
        /// </summary>
        public void AddScore(Int32 increaseBy = 1)
        {
            CurrentScore = CurrentScore + increaseBy;
            Context.Engine.Say($"[score +{increaseBy}]");
            Context.Engine.UpdateTitle();
        }

        /// <summary>
        /// Looks the achievement up with Single, which throws if no achievement or more than one
        /// has the id. A single-shot achievement is announced and saved once. A multi-part one
        /// counts each distinct part id once, up to MaxAchievedCount. Example with a max of 3: part
        /// "a" raises the counter to 1 and is announced, "a" again changes nothing, and "b" raises
        /// it to 2.
        /// </summary>
        public void Achieve(String achievementName, String? multipartId = null)
        {
            var achievement = Achievements!.Single(a => a.InternalId == achievementName);
            // Returns early for a single-shot achievement already earned, or for a multi-part one
            // whose counter has reached its max.
            if (achievement.IsAchieved)
            {
                // Check if needs to be achieved more often
                if (!achievement.CanBeAchievedMultipleTimes || (achievement.AchievedCounter >= achievement.MaxAchievedCount))
                    return;
            }
            if (achievement.CanBeAchievedMultipleTimes)
            {
                achievement.IsAchieved = true;
                if (multipartId == null)
                    throw new NotSupportedException("For multi-achievement, the part id needs to be specified!");
                if (!achievement.AchievedParts.Contains(multipartId))
                {
                    achievement.AchievedCounter++;
                    achievement.AchievedParts.Add(multipartId);
                    // Keeps the counter from going past MaxAchievedCount.
                    if (achievement.AchievedCounter >= achievement.MaxAchievedCount)
                        achievement.AchievedCounter = achievement.MaxAchievedCount;
                    Context.Engine.SaveAchievementProgress();
                    Context.Engine.Say($"{{white}}Achievement unlocked: {{yellow}}{achievement.Title.Capitalize()}{{}}!");
                }
            }
            else
            {
                achievement.IsAchieved = true;
                Context.Engine.SaveAchievementProgress();
                Context.Engine.Say($"{{white}}Achievement unlocked: {{yellow}}{achievement.Title.Capitalize()}{{}}!");
            }
        }
        
        #endregion
        #region Common state variables

        /// <summary>
        /// StartTime holds a UTC round-trip ("O") timestamp of when the clock last restarted.
        /// ElapsedSeconds holds the seconds counted before that moment.
        /// </summary>
        public const String Variable_StartTime = "StartTime";
        public const String Variable_ElapsedSeconds = "ElapsedSeconds";
        public const String Variable_RoomDescriptionMode = "RoomDescriptionMode";
        public const String Variable_ExitDescriptionMode = "ExitDescriptionMode";

        #endregion
        #region Flags

        /// <summary>
        /// A flag that was never set reads as false, the same as one that was unset.
        /// </summary>
        public Boolean HasGameFlag(String flagname) => Flags.ContainsKey(flagname.ToLower()) && Flags[flagname.ToLower()];
        public void SetGameFlag(String flagname) => Flags[flagname.ToLower()] = true;
        public void UnsetGameFlag(String flagname) => Flags[flagname.ToLower()] = false;

        #endregion
        #region Variables

        public Boolean IsGameVariableSet(String varname)
        {
            return Variables.ContainsKey(varname);
        }

        /// <summary>
        /// Returns null for a missing variable. GetGameVariableInt below uses the indexer instead,
        /// so it throws for a missing key or a value that is not an integer.
        /// </summary>
        public String? GetGameVariable(String varname)
        {
            if (!IsGameVariableSet(varname))
                return null;
            return Variables[varname];
        }

        public Int32 GetGameVariableInt(String varname)
        {
            return Int32.Parse(Variables[varname]);
        }

        public void SetGameVariable(String varname, String value)
        {
            Variables[varname] = value;
        }

        public void SetGameVariable(String varname, Int32 value)
        {
            Variables[varname] = value.ToString();
        }

        #endregion
        /// <summary>
        /// With no id, the type's simple name is the key, so Find&lt;PlayerActor&gt;() looks up
        /// "PlayerActor". Returns null when the key is missing or the object is not a T.
        /// </summary>
        public T? Find<T>(String? internalId = null) where T : Item
        {
            var key = internalId ?? typeof(T).Name;
            return AllGameObjects.GetValueOrDefault(key) as T;
        }

        /// <summary>
        /// Only direct containment counts: an item whose container is something the player carries
        /// does not count.
        /// </summary>
        public Boolean DoesPlayerHave<T>(String? internalId = null) where T : Item
        {
            var item = Find<T>(internalId);
            if (item == null)
                return false;
            return item.Container == Player;
        }

        #region Adding stuff

        /// <summary>
        /// Builds a single ItemWords from all the nouns and adjectives.
        /// </summary>
        private T AddItem<T>(T item, String[] nouns, params String[] adjectives) where T : Item
        {
            return AddItem<T>(item, new[] { AddWords(nouns, adjectives) });
        }

        /// <summary>
        /// Dictionary.Add throws on an InternalId that is already registered.
        /// </summary>
        public T AddItem<T>(T item, ItemWords[] words) where T : Item
        {
            Items.Add(item);
            AllGameObjects.Add(item.InternalId, item);
            item.Words = words;
            return item;
        }
        /// <summary>
        /// Registers each word in the context's dictionary and keeps the ids it returns, not the
        /// strings.
        /// </summary>
        public ItemWords AddWords(String[] nouns, String[] adjectives)
        {
            var dictionary = Context.Dictionary;
            var internalNounIds = nouns.Select(n => dictionary.AddNoun(n)).ToArray();
            var internalAdjectiveIds = adjectives.Select(a => dictionary.AddAdjective(a)).ToArray();            
            return new ItemWords(internalNounIds, internalAdjectiveIds);
        }

        public T AddRoom<T>(T room) where T : Room
        {
            Rooms.Add(room);
            AllGameObjects.Add(room.InternalId, room);
            return room;
        }

        /// <summary>
        /// Same as the overload above, but builds the room with its parameterless constructor.
        /// </summary>
        public T AddRoom<T>() where T : Room, new()
        {
            var room = new T();
            Rooms.Add(room);
            AllGameObjects.Add(room.InternalId, room);
            return room;
        }

        /// <summary>
        /// Does not register the item in AllGameObjects or Items. It only files it under each of
        /// its Outside and Inside flags. An item with neither flag comes back unchanged.
        /// </summary>
        public T MakeCommonItem<T>(T item) where T : Item
        {
            void AddToCommon(ItemFlags flag, T itemToAdd)
            {
                if (!CommonItems.ContainsKey(flag))
                    CommonItems[flag] = new List<Item>();
                CommonItems[flag].Add(itemToAdd);
            }
            if (item.HasFlag(ItemFlags.Outside))
                AddToCommon(ItemFlags.Outside, item);
            if (item.HasFlag(ItemFlags.Inside))
                AddToCommon(ItemFlags.Inside, item);

            return item;
        }

        /// <summary>
        /// Actors go into the Items list, so item-wide loops also visit actors.
        /// </summary>
        public T AddActor<T>(T actor) where T : Actor
        {
            Items.Add(actor);
            AllGameObjects.Add(actor.InternalId, actor);
            return actor;
        }

        /// <summary>
        /// Adds the actor with the words of its [Words] attributes. It is also found under the ids that older
        /// versions of the game gave it, so that their saves restore it.
        /// </summary>
        public T AddActor<T>(T actor, String[] previousGameVersionIds) where T : Actor
        {
            // The old ids are written with the indexer, so they overwrite rather than throw, and
            // each one aliases the same actor object.
            GameLibrary.DSL.DSL.CreateItem(this, actor);
            foreach (var id in previousGameVersionIds)
            {
                AllGameObjects[id] = actor;
            }
            return actor;
        }

        #endregion

        /// <summary>
        /// For every exit that leads to a TravelThroughRoom, gives that door a return exit and
        /// places it in the room. For example, if room A's North exit leads to door D, D gets a
        /// South exit back to A. Every room must be registered first, because the indexer throws
        /// for an unknown destination id.
        /// </summary>
        internal void SetupDoors()
        {
            foreach (var room in Rooms)
            {
                foreach (var exit in room.Exits)
                {
                    // Create exits where needed.
                    if (AllGameObjects[exit.Value.DestinationId] is TravelThroughRoom ttr)
                    {
                        // Add the exit on the other side:
                        var invertedDirection = InvertDirection(exit.Key);
                        ttr.Exits[invertedDirection] = new Room.RoomExit(room.InternalId);
                        // Add the door to both rooms
                        room.AddContent(ttr, false);
                    }
                }
            }
        }

        /// <summary>
        /// Must run before anything that uses Player, such as PutPlayerInLocation or
        /// DoesPlayerHave.
        /// </summary>
        internal void SetupPlayer()
        {
            Player = new PlayerActor();
            AddActor(Player);
        }

        /// <summary>
        /// Starts the play-time clock at the current moment with zero seconds counted.
        /// </summary>
        internal void SetupTimeCounter()
        {
            SetGameVariable(Variable_StartTime, DateTime.UtcNow.ToString("O"));
            SetGameVariable(Variable_ElapsedSeconds, 0);
        }

        internal void SetupAchievements()
        {
            if (Context.Game.Info.HasAchievements)
            {
                Achievements = new List<Achievement>(Context.Game.Info.Achievements);
            }
        }

        /// <summary>
        /// Folds the time since StartTime into ElapsedSeconds and restarts StartTime, so the total
        /// stays the same. Example: with 100 saved seconds and a start 30 s ago, ElapsedSeconds
        /// becomes 130 and StartTime becomes now.
        /// </summary>
        private void UpdateElapsed()
        {
            var elapsed = GetElapsed();
            SetGameVariable(Variable_StartTime, DateTime.UtcNow.ToString("O"));
            SetGameVariable(Variable_ElapsedSeconds, elapsed);
        }

        /// <summary>
        /// Restarts the clock without touching ElapsedSeconds, so after a restore the time between
        /// saving and loading is not counted.
        /// </summary>
        private void RestartTimeCounter()
        {
            SetGameVariable(Variable_StartTime, DateTime.UtcNow.ToString("O"));
        }

        /// <summary>
        /// Total seconds are the stored seconds plus the time since StartTime. The cast drops
        /// fractions, so 12.9 s counts as 12.
        /// </summary>
        public Int32 GetElapsed()
        {
            var startTime = DateTime.Parse(GetGameVariable(Variable_StartTime)!).ToUniversalTime();
            var pastElapsed = GetGameVariableInt(Variable_ElapsedSeconds);
            var timeSinceLoad = (DateTime.UtcNow - startTime).TotalSeconds;
            return pastElapsed + (Int32)timeSinceLoad; 
        }

        public void PutPlayerInStartLocation()
        {
            PutPlayerInLocation(Context.Game.Info.StartroomName);
        }

        /// <summary>
        /// An id that matches no room gives null from Find, which is then passed on forced
        /// non-null.
        /// </summary>
        public void PutPlayerInLocation(String locationInternalId)
        {
            var room = this.Find<Room>(locationInternalId);
            Player.EnterNewLocation(room!, RoomDirections.None, true);
        }

        /// <summary>
        /// A daemon repeats every everyTurnCount turns, counted from the current turn. It replaces
        /// any event the owner already has under that name.
        /// </summary>
        internal void SetDaemon(Item owner, String eventName, Int32 everyTurnCount)
        {
            var internalId = GenerateInternalName(owner.InternalId, eventName);
            if (Events.ContainsKey(internalId))
                Events.Remove(internalId);
            Events[internalId] = new GameEvent()
            {
                Name = eventName,
                Type = GameEventType.Daemon,
                Counter = everyTurnCount,
                LastFired = CurrentTurn,
                Owner = owner
            };
        }

        /// <summary>
        /// A trigger fires once, afterTurnCount turns from now, and is then removed by Update.
        /// </summary>
        internal void SetTrigger(Item owner, String eventName, Int32 afterTurnCount)
        {
            var internalId = GenerateInternalName(owner.InternalId, eventName);
            if (Events.ContainsKey(internalId))
                Events.Remove(internalId);
            Events[internalId] = new GameEvent()
            {
                Name = eventName,
                Type = GameEventType.Trigger,
                Counter = afterTurnCount,
                LastFired = CurrentTurn,
                Owner = owner
            };
        }

        /// <summary>
        /// Removes the owner's event of either type under that name. Does nothing if there is none.
        /// </summary>
        internal void KillDaemon(Item owner, String eventName)
        {
            var internalId = GenerateInternalName(owner.InternalId, eventName);
            if (Events.ContainsKey(internalId))
                Events.Remove(internalId);
        }

        /// <summary>
        /// An event fires when LastFired + Counter &lt;= CurrentTurn. A daemon set at turn 5 with
        /// Counter 3 fires at turns 8, 11 and so on, and Counter 0 fires on every call. Events
        /// added by a handler are not in the snapshot and first run on the next call.
        /// </summary>
        internal void Update()
        {
            // Do daemons and timers
            // Make a copy since owners will be fired with events, but they could make new events, which would modify the dictionary that we are enumerating.
            foreach (var eventKeyValue in Events.ToArray())
            {
                var evt = eventKeyValue.Value;
                if (evt.LastFired + evt.Counter <= CurrentTurn)
                {
                    evt.Owner.TriggerEvent(evt.Name);
                    if (evt.Type == GameEventType.Daemon)
                        evt.LastFired = CurrentTurn;
                    else if (Events.GetValueOrDefault(eventKeyValue.Key) == evt)
                        Events.Remove(eventKeyValue.Key);
                }
            }
        }

        /// <summary>
        /// Stored as an integer in Variables so it is saved and restored with them. Reads as
        /// FirstLong until something sets it.
        /// </summary>
        public RoomDescriptionMode RoomDescriptionMode
        {
            get
            {
                if (IsGameVariableSet(Variable_RoomDescriptionMode))
                    return (RoomDescriptionMode)GetGameVariableInt(Variable_RoomDescriptionMode);
                // Default:
                return RoomDescriptionMode.FirstLong;
            }
            set => SetGameVariable(Variable_RoomDescriptionMode, (Int32)value);
        }

        /// <summary>
        /// Stored the same way, and reads as NeverShown until set.
        /// </summary>
        public ExitDescriptionMode ExitDescriptionMode
        {
            get
            {
                if (IsGameVariableSet(Variable_ExitDescriptionMode))
                    return (ExitDescriptionMode)GetGameVariableInt(Variable_ExitDescriptionMode);
                // Default:
                return ExitDescriptionMode.NeverShown;
            }
            set => SetGameVariable(Variable_ExitDescriptionMode, (Int32)value);
        }

        /// <summary>
        /// The guard flag is "__$_$once." plus the name, lowercased. It is set before the action
        /// runs, so the action is skipped later even if it throws or calls Once again. The flag is
        /// saved, so the guard outlasts a save and restore.
        /// </summary>
        public void Once(String name, Action action)
        {
            var internalName = GenerateInternalName("$once", name);
            if (!HasGameFlag(internalName))
            {
                SetGameFlag(internalName);
                action.Invoke();
            }
        }

        /// <summary>
        /// Maps each direction to its opposite. None, or any value not listed, throws
        /// InvalidOperationException.
        /// </summary>
        public static RoomDirections InvertDirection(RoomDirections dir)
        {
            switch (dir)
            {
                case RoomDirections.North: return RoomDirections.South;
                case RoomDirections.NorthEast: return RoomDirections.SouthWest;
                case RoomDirections.East: return RoomDirections.West;
                case RoomDirections.SouthEast: return RoomDirections.NorthWest;
                case RoomDirections.South: return RoomDirections.North;
                case RoomDirections.SouthWest: return RoomDirections.NorthEast;
                case RoomDirections.West: return RoomDirections.East;
                case RoomDirections.NorthWest: return RoomDirections.SouthEast;
                case RoomDirections.In: return RoomDirections.Out;
                case RoomDirections.Out: return RoomDirections.In;
                case RoomDirections.Up: return RoomDirections.Down;
                case RoomDirections.Down: return RoomDirections.Up;
            }
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Joins the parts with dots after a fixed prefix, so ("door", "open") gives
        /// "__$_door.open".
        /// </summary>
        public static String GenerateInternalName(params String[] components)
        {
            return "__$_" + String.Join(".", components);
        }

        /// <summary>
        /// Calls UpdateElapsed first so ElapsedSeconds holds the full play time. Flags and
        /// Variables are assigned by reference, so the snapshot shares the live dictionaries until
        /// it is serialized.
        /// </summary>
        public GameStateData Save()
        {
            UpdateElapsed();

            var saveData = new GameStateData();
            saveData.SaveGameVersion = Context.Game.Info.SaveGameVersion;
            saveData.CurrentScore = CurrentScore;
            saveData.CurrentTurn = CurrentTurn;
            saveData.Flags = Flags;
            saveData.Variables = Variables;

            saveData.Objects = new Dictionary<String, GameObjectData>();
            foreach (var go in AllGameObjects)
            {
                // Keyed by the object's own InternalId, so the alias keys from AddActor rewrite
                // the same entry instead of adding new ones.
                saveData.Objects[go.Value.InternalId] = go.Value.Save();
            }

            saveData.Events = new Dictionary<String, GameEventData>();
            // Each event is stored with its owner's id, because Restore finds the owner again
            // through Find.
            foreach (var evt in Events)
            {
                saveData.Events.Add(evt.Key, new GameEventData()
                {
                    Counter = evt.Value.Counter,
                    LastFired = evt.Value.LastFired,
                    Name = evt.Value.Name,
                    OwnerId = evt.Value.Owner.InternalId,
                    Type = evt.Value.Type
                });
            }

            if (Context.Game.Info.HasAchievements)
            {
                SaveAchievements(saveData);
            }

            return saveData;
        }

        /// <summary>
        /// Only Achievements is filled. Every other field keeps its default.
        /// </summary>
        public GameStateData SaveOnlyAchievements()
        {
            var saveData = new GameStateData();
            if (Context.Game.Info.HasAchievements)
            {
                SaveAchievements(saveData);
            }
            return saveData;
        }

        /// <summary>
        /// Copies AchievedParts into a new list, so later progress does not change the snapshot.
        /// </summary>
        private void SaveAchievements(GameStateData saveData)
        {
            saveData.Achievements = new Dictionary<String, GameAchievementData>();
            foreach (var ach in Achievements!)
            {
                saveData.Achievements.Add(ach.InternalId, new GameAchievementData()
                {
                    InternalId = ach.InternalId,
                    IsAchieved = ach.IsAchieved,
                    AchievedCounter = ach.AchievedCounter,
                    AchievedParts = new List<String>(ach.AchievedParts)
                });
            }
        }

        /// <summary>
        /// Replaces score, turn, flags and variables, then the objects, events and achievements,
        /// and restarts the clock last. Saved object ids are resolved through Find, so aliases from
        /// older versions reach the current actor. A saved id that matches no registered object
        /// makes the call throw.
        /// </summary>
        public void Restore(GameStateData saveData)
        {
            CurrentScore = saveData.CurrentScore;
            CurrentTurn = saveData.CurrentTurn;

            Flags.Clear();
            foreach (var flag in saveData.Flags)
            {
                Flags[flag.Key] = flag.Value;
            }

            Variables.Clear();
            foreach (var v in saveData.Variables)
            {
                Variables[v.Key] = v.Value;
            }

            // First pass: restore the state of the items but do not validate it
            foreach (var obj in saveData.Objects)
            {
                this.Find<Item>(obj.Key)!.Restore(this, obj.Value);
            }

            // Second pass: validate the state of the items (needs the container items to be correctly restored first - that's why it is done second)
            foreach (var obj in saveData.Objects)
            {
                // Any object that fails validation aborts the restore with
                // InvalidOperationException.
                if (!this.Find<Item>(obj.Key)!.ValidateState(this, obj.Value))
                {
                    throw new InvalidOperationException();
                }
            }

            foreach (var evt in saveData.Events)
            {
                // An event that already exists must match the saved one in type and owner, and
                // only its LastFired is taken from the save, so its current Counter stays. Events
                // that exist now but are absent from the save are kept.
                if (Events.ContainsKey(evt.Key))
                {
                    if (Events[evt.Key].Type != evt.Value.Type || Events[evt.Key].Owner.InternalId != evt.Value.OwnerId)
                        throw new InvalidOperationException();
                    Events[evt.Key].LastFired = evt.Value.LastFired;
                }
                else 
                {
                    Events[evt.Key] = new GameEvent()
                    {
                        Counter = evt.Value.Counter,
                        LastFired = evt.Value.LastFired,
                        Name = evt.Value.Name,
                        Owner = this.Find<Item>(evt.Value.OwnerId)!,
                        Type = evt.Value.Type
                    };
                }
            }

            if (Context.Game.Info.HasAchievements)
            {
                RestoreAchievements(saveData);
            }

            RestartTimeCounter();
        }

        /// <summary>
        /// Touches nothing but the achievements.
        /// </summary>
        public void RestoreOnlyAchievements(GameStateData saveData)
        {
            if (Context.Game.Info.HasAchievements)
            {
                RestoreAchievements(saveData);
            }
        }

        /// <summary>
        /// Saved ids with no matching achievement are ignored. A null AchievedParts keeps the
        /// current parts list.
        /// </summary>
        private void RestoreAchievements(GameStateData saveData)
        {
            foreach (var kv in saveData.Achievements)
            {
                var ach = Achievements!.SingleOrDefault(a => a.InternalId == kv.Key);
                if (ach != null)
                {
                    ach.IsAchieved = kv.Value.IsAchieved;
                    ach.AchievedCounter = kv.Value.AchievedCounter;
                    if (kv.Value.AchievedParts != null)
                        ach.AchievedParts = new List<String>(kv.Value.AchievedParts);
                }
            }
        }
    }

    /// <summary>
    /// The serialized representation of a game state.
    /// </summary>
    public class GameStateData
    {
        public String? SaveGameVersion { get; set; }

        public Int32 CurrentScore { get; set; }
        public Int32 CurrentTurn { get; set; }
        public Dictionary<String, Boolean> Flags { get; set; }
        public Dictionary<String, String> Variables { get; set; }
        public Dictionary<String, GameObjectData> Objects { get; set; }
        public Dictionary<String, GameEventData> Events { get; set; }
        /// <summary>
        /// Null unless the game has achievements. RestoreAchievements reads it without a null
        /// check.
        /// </summary>
        public Dictionary<String, GameAchievementData>? Achievements { get; set; }
    }

    public class GameEventData
    {
        public String Name { get; set; }
        public Int32 Counter { get; set; }
        /// <summary>
        /// Turn of the last firing. The next one is due at LastFired + Counter.
        /// </summary>
        public Int32 LastFired { get; set; }
        public GameEventType Type { get; set; }
        public String OwnerId { get; set; }
    }

    public class GameAchievementData
    {
        public String InternalId { get; set; }
        public Boolean IsAchieved { get; set; }
        public Int32 AchievedCounter { get; set; }
        public List<String>? AchievedParts { get; set; }
    }

    public class GameObjectData
    {
        public ItemState? ItemState { get; set; }
        /// <summary>
        /// Free-form values, keyed by the object, that each object writes in Save and reads back in
        /// Restore.
        /// </summary>
        public Dictionary<String, Object> ObjectState { get; set; } = new Dictionary<String, Object>();

        internal Boolean GetBoolFromObjectState(String keyName)
        {
            // A direct cast, so it throws if the key is missing or the value is not a boxed
            // Boolean.
            return (Boolean)ObjectState[keyName];
        }

        /// <summary>
        /// The array stored under the key: as the game stored it, or as a JArray once a save was read back.
        /// </summary>
        internal T[] GetArrayFromObjectState<T>(String keyName)
        {
            var value = ObjectState[keyName];
            // JArray.ToObject converts the elements to T. Otherwise the stored value must already
            // be a T[].
            return value is JArray array ? array.ToObject<T[]>()! : (T[])value;
        }
    }

    /// <summary>
    /// A state-specific subtype of ISERuntimeException that only forwards the three constructors.
    /// </summary>
    internal class GameStateException : ISERuntimeException
    {
        public GameStateException() : base()
        {
        }

        public GameStateException(String message) : base(message)
        {
        }

        public GameStateException(String message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
